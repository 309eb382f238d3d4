using System;
using System.Runtime.InteropServices;

namespace Cvb.Image
{
	/// <summary>
	/// Replacement of the image calls of the Cvb SDK's host (iCVCImg), served by the native
	/// replacement of CVCBlob: an image is planes x width x height bytes.
	/// Every call returns 0 on success and a negative value on failure.
	/// </summary>
	public static class ImageLib
	{
		public const String IMGLIB = "CVCBlob";

		// Loads a binary PGM (1 plane) or PPM (3 planes) file with maxval 255.
		[DllImport(IMGLIB, EntryPoint = "LoadImageFile", CharSet = CharSet.Ansi)]
		public static extern int LoadImageFile( string path, out IntPtr img );

		// Saves an image of 1 or 3 planes as binary PGM or PPM.
		[DllImport(IMGLIB, EntryPoint = "SaveImageFile", CharSet = CharSet.Ansi)]
		public static extern int SaveImageFile( IntPtr img, string path );

		// Creates an image whose pixels are all 0.
		[DllImport(IMGLIB, EntryPoint = "CreateGenericImage", CharSet = CharSet.Ansi)]
		public static extern int CreateGenericImage( int planes, int width, int height, out IntPtr img );

		// Frees an image.
		[DllImport(IMGLIB, EntryPoint = "ReleaseObject", CharSet = CharSet.Ansi)]
		public static extern int ReleaseObject( IntPtr img );
	}
}
