/*
 * Declares the managed P/Invoke entry points into the native "CVCBlob" library, one static extern
 * per exported function whose export name is the method name prefixed with "Blob". Most functions
 * take, as their first argument, the IntPtr handle that Create returns, and the handle's lifetime
 * runs until it is passed to Destroy. The declarations do no checking or conversion of their own:
 * each int result and out value comes back exactly as the native side produced it, so callers must
 * check results and convert pointer-sized values themselves. Caller-allocated arrays are passed by
 * pointer, and each array must be sized before the call.
 */
using System;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

using Cvb.Image;

namespace Evtetix.Cvb
{
    /// <summary>
    /// Internal and static, so it exposes nothing beyond this assembly and holds no state; every
    /// piece of state lives behind the native handle. Each extern is bound lazily on its first
    /// call, so a missing library raises DllNotFoundException and a missing export raises
    /// EntryPointNotFoundException only at that call, not at load time.
    /// </summary>
    internal static class BlobLib
    {
        /// <summary>
        /// The library name shared by every DllImport below; the runtime resolves it with its
        /// normal native library search, adding the platform extension. Changing it redirects all
        /// entry points at once.
        /// </summary>
        public const String BLOBLIB = "CVCBlob";

		#region Methods implementation

		/// <summary>
		/// Each Set/Get limit pair takes a low and a high int by value, and the Get variants
		/// further down return the same pair through out parameters. PreserveSig defaults to true
		/// and SetLastError is not set, so the int result is passed back unchanged, and
		/// Marshal.GetLastWin32Error says nothing reliable after these calls. CharSet.Ansi has no
		/// effect here because no signature in this class carries a string or char.
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobSetLimitArea", CharSet = CharSet.Ansi)]
		public static extern int SetLimitArea( IntPtr blobHandle, int low, int high );


		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobSetLimitHeight", CharSet = CharSet.Ansi)]
		public static extern int SetLimitHeight( IntPtr blobHandle, int low, int high );


		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobSetLimitWidth", CharSet = CharSet.Ansi)]
		public static extern int SetLimitWidth( IntPtr blobHandle, int low, int high );


		/// <summary>
		/// The hole-limit setters have the same shape as the object-limit setters above, with a
		/// handle followed by a low and a high int.
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobSetHoleLimitArea", CharSet = CharSet.Ansi)]
		public static extern int SetHoleLimitArea( IntPtr blobHandle, int low, int high );


		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobSetHoleLimitHeight", CharSet = CharSet.Ansi)]
		public static extern int SetHoleLimitHeight( IntPtr blobHandle, int low, int high );


		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobSetHoleLimitWidth", CharSet = CharSet.Ansi)]
		public static extern int SetHoleLimitWidth( IntPtr blobHandle, int low, int high );


		/// <summary>
		/// Two more low/high setters of the same shape, read back later by GetLimitNoHoles and
		/// GetLimitNoMeasHoles.
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobSetLimitNoHoles", CharSet = CharSet.Ansi)]
		public static extern int SetLimitNoHoles( IntPtr blobHandle, int low, int high );


		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobSetLimitNoMeasHoles", CharSet = CharSet.Ansi)]
		public static extern int SetLimitNoMeasHoles( IntPtr blobHandle, int low, int high );


		/// <summary>
		/// The plane and the four edge coordinates are plain ints passed by value, and nothing here
		/// checks that left is below right or top is below bottom.
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobSetArea", CharSet = CharSet.Ansi)]
		public static extern int SetArea( IntPtr blobHandle, int plane, int left, int top, int right, int bottom );


		/// <summary>
		/// The only declaration that produces a handle, returned as a pointer-sized IntPtr. The img
		/// argument is a raw native image pointer, not a managed image object. Every other
		/// handle-taking call expects this value, and the handle must eventually go to Destroy,
		/// because nothing in this class frees it.
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobCreate", CharSet = CharSet.Ansi)]
        public static extern IntPtr Create(IntPtr img, int plane);


        /// <summary>
        /// Takes the same kind of raw image pointer and plane index as Create, but applies them to
        /// a handle that already exists.
        /// </summary>
        [DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobSetImage", CharSet = CharSet.Ansi)]
		public static extern int SetImage( IntPtr blobHandle, IntPtr img, int plane );


		/// <summary>
		/// The only declaration with a void result, so the declaration reports no failure. The
		/// handle must not be used by any other call once it has been passed here.
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobDestroy", CharSet = CharSet.Ansi)]
		public static extern void Destroy( IntPtr blobHandle );


		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobReset", CharSet = CharSet.Ansi)]
		public static extern int Reset( IntPtr blobHandle );


		/// <summary>
		/// Takes only the handle. Any settings made through the setters above reach the native side
		/// only through that handle, so those setters have to be called on the same handle before
		/// this one.
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobExec", CharSet = CharSet.Ansi)]
		public static extern int Exec( IntPtr blobHandle );


		/// <summary>
		/// The result is declared as bool with no MarshalAs, so the default P/Invoke mapping
		/// applies: the return is read as a four-byte Win32 BOOL, and any nonzero value becomes
		/// true.
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobIsBlob", CharSet = CharSet.Ansi)]
		public static extern bool IsBlob( IntPtr blobHandle );


		// Use SetMaxMemoryEx
		[Obsolete("Use SetMaxMemoryEx instead", false)]
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobSetMaxMemory", CharSet = CharSet.Ansi)]
		public static extern int SetMaxMemory( IntPtr blobHandle, int numBlobs, int numHoles, int swObjects, int swHoles );


		// Use GetMaxMemoryEx instead
		[Obsolete("Use GetMaxMemoryEx instead", false)]
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetMaxNumBlobs", CharSet = CharSet.Ansi)]
		public static extern int GetMaxNumBlobs( IntPtr blobHandle, out int numBlobs, out int numHoles, out int swObjects, out int swHoles );


		/// <summary>
		/// The Set/Get FeatureRange pair moves two ints, in by value on the setter and back through
		/// out parameters on the getter.
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobSetObjectFeatureRange", CharSet = CharSet.Ansi)]
		public static extern int SetObjectFeatureRange( IntPtr blobHandle, int featureMin, int featureMax );


		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetObjectFeatureRange", CharSet = CharSet.Ansi)]
		public static extern int GetObjectFeatureRange( IntPtr blobHandle, out int featureMin, out int featureMax );


		/// <summary>
		/// The threshold and the feature are plain ints, and their valid ranges are not checked on
		/// the managed side.
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobSetObjectFeature", CharSet = CharSet.Ansi)]
		public static extern int SetObjectFeature( IntPtr blobHandle, int threshold, int feature );


		/// <summary>
		/// The mask is a single int, read back unchanged by GetObjectTouchBorder below.
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobSetObjectTouchBorder", CharSet = CharSet.Ansi)]
		public static extern int SetObjectTouchBorder( IntPtr blobHandle, int mask );


		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetObjectTouchBorder", CharSet = CharSet.Ansi)]
		public static extern int GetObjectTouchBorder( IntPtr blobHandle, out int mask );


		/// <summary>
		/// SetSortMode and SetSortParameter share the mode, x, y and sortOrder arguments. Only
		/// SetSortMode also carries lastEntry, which SetNumBlobs below sets on its own.
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobSetSortMode", CharSet = CharSet.Ansi)]
		public static extern int SetSortMode( IntPtr blobHandle, int mode, int x, int y, int lastEntry, int sortOrder );


		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobSetSortParameter", CharSet = CharSet.Ansi)]
		public static extern int SetSortParameter( IntPtr blobHandle, int mode, int x, int y, int sortOrder );


		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobSetNumBlobs", CharSet = CharSet.Ansi)]
		public static extern int SetNumBlobs( IntPtr blobHandle, int lastEntry );


		/// <summary>
		/// The out double is written by the native side, and the managed value is only meaningful
		/// when the call succeeds.
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetExecTime", CharSet = CharSet.Ansi)]
		public static extern int GetExecTime( IntPtr blobHandle, out double val );


		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobSort", CharSet = CharSet.Ansi)]
		public static extern int Sort( IntPtr blobHandle );


		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobSetNumFeret", CharSet = CharSet.Ansi)]
		public static extern int SetNumFeret( IntPtr blobHandle, int val );


		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobSetExtractionMode", CharSet = CharSet.Ansi)]
		public static extern int SetExtractionMode( IntPtr blobHandle, int mode );


		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetExtractionMode", CharSet = CharSet.Ansi)]
		public static extern int GetExtractionMode( IntPtr blobHandle, out int mode );


		/// <summary>
		/// GetNumOfHoles takes no blob index, while GetNumOfMeasHoles does, so the first is read
		/// per handle and the second per blob.
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetNumOfHoles", CharSet = CharSet.Ansi)]
		public static extern int GetNumOfHoles( IntPtr blobHandle, out int number );


		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetNumOfMeasHoles", CharSet = CharSet.Ansi)]
		public static extern int GetNumOfMeasHoles( IntPtr blobHandle, int blobNum, out int number );


		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetNumBlobs", CharSet = CharSet.Ansi)]
		public static extern int GetNumBlobs( IntPtr blobHandle, out int num );


		/// <summary>
		/// The coordinates come back as out IntPtr, a pointer-sized integer of 4 bytes in a 32-bit
		/// process and 8 in a 64-bit one, so callers must convert with ToInt32 or ToInt64.
		/// GetCenterEx below returns the same pair as doubles.
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetCenter", CharSet = CharSet.Ansi)]
		public static extern int GetCenter( IntPtr blobHandle, int blobNum, out IntPtr x, out IntPtr y );


		/// <summary>
		/// All four results are out doubles and are returned together in a single call.
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetConvex", CharSet = CharSet.Ansi)]
		public static extern int GetConvex( IntPtr blobHandle, int blobNum, out double convexPerimeter, out double convexArea, out double convexAreaRatio, out double convexPerimeterRatio );


		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetMoments", CharSet = CharSet.Ansi)]
		public static extern int GetMoments( IntPtr blobHandle, int blobNum, out double min, out double max, out double ratio, out double minAngle );


		/// <summary>
		/// Mixes three pointer-sized count outputs with two doubles, and all five are written in a
		/// single call.
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetPerimeter", CharSet = CharSet.Ansi)]
		public static extern int GetPerimeter( IntPtr blobHandle, int blobNum, out IntPtr numX, out IntPtr numY, out IntPtr numXY, out double perimeter, out double ratio );


		// Use GetSize instead
		[Obsolete("Use GetSize instead", false)]
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetBlobSize", CharSet = CharSet.Ansi)]
		public static extern int GetBlobSize( IntPtr blobHandle, int blobNum, out IntPtr size );


		/// <summary>
		/// Has the same signature as the obsolete GetBlobSize above, so swapping one for the other
		/// changes only the export that is called.
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetSize", CharSet = CharSet.Ansi)]
		public static extern int GetSize( IntPtr blobHandle, int blobNum, out IntPtr size );


		/// <summary>
		/// All four box values come back as pointer-sized IntPtr and need the same ToInt32 or
		/// ToInt64 conversion as GetCenter.
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetBoundingBox", CharSet = CharSet.Ansi)]
		public static extern int GetBoundingBox( IntPtr blobHandle, int blobNum, out IntPtr x, out IntPtr y, out IntPtr dx, out IntPtr dy );


		/// <summary>
		/// Writes into a native image pointer that the caller supplies, and index picks which
		/// result is written. Ownership of img stays with the caller.
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetResultImage", CharSet = CharSet.Ansi)]
		public static extern int GetResultImage( IntPtr blobHandle, IntPtr img, int index );


		/// <summary>
		/// Each array is passed as a pointer to its first element, and no length goes with it. The
		/// caller must therefore allocate kx and ky large enough for every point the native side
		/// writes. The Out attribute makes the written values visible in the managed arrays after
		/// the call.
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetConvexPoints", CharSet = CharSet.Ansi)]
		public static extern int GetConvexPoints( IntPtr blobHandle, int blobNum, [Out, MarshalAs( UnmanagedType.LPArray )] IntPtr[] kx, [Out, MarshalAs( UnmanagedType.LPArray )] IntPtr[] ky );


		/// <summary>
		/// GetNumFeret and GetNumFeretEx below share a signature, and each returns one int through
		/// its out parameter.
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetNumFeret", CharSet = CharSet.Ansi)]
		public static extern int GetNumFeret( IntPtr blobHandle, out int numFeret );


		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetMinMomentPoints", CharSet = CharSet.Ansi)]
		public static extern int GetMinMomentPoints( IntPtr blobHandle, int blobNum, out IntPtr x0, out IntPtr y0, out IntPtr x1, out IntPtr y1 );


		/// <summary>
		/// Returns one int per blob index through the out parameter.
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetEuler", CharSet = CharSet.Ansi)]
		public static extern int GetEuler( IntPtr blobHandle, int blobNum, out int euler );


		/// <summary>
		/// These getters mirror the limit setters above, and each pair comes back through two out
		/// ints.
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetLimitArea", CharSet = CharSet.Ansi)]
		public static extern int GetLimitArea( IntPtr blobHandle, out int low, out int high );


		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetLimitHeight", CharSet = CharSet.Ansi)]
		public static extern int GetLimitHeight( IntPtr blobHandle, out int low, out int high );


		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetLimitWidth", CharSet = CharSet.Ansi)]
		public static extern int GetLimitWidth( IntPtr blobHandle, out int low, out int high );


		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetHoleLimitArea", CharSet = CharSet.Ansi)]
		public static extern int GetHoleLimitArea( IntPtr blobHandle, out int low, out int high );


		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetHoleLimitHeight", CharSet = CharSet.Ansi)]
		public static extern int GetHoleLimitHeight( IntPtr blobHandle, out int low, out int high );


		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetHoleLimitWidth", CharSet = CharSet.Ansi)]
		public static extern int GetHoleLimitWidth( IntPtr blobHandle, out int low, out int high );


		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetLimitNoHoles", CharSet = CharSet.Ansi)]
		public static extern int GetLimitNoHoles( IntPtr blobHandle, out int low, out int high );


		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetLimitNoMeasHoles", CharSet = CharSet.Ansi)]
		public static extern int GetLimitNoMeasHoles( IntPtr blobHandle, out int low, out int high );


		/// <summary>
		/// The only call in this class that takes no blob handle, so it works directly on a source
		/// and a destination image pointer. rect is passed by ref, which hands the native side a
		/// pointer to the caller's struct, and any change made there is visible afterward.
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobBinariseImage", CharSet = CharSet.Ansi)]
		public static extern int BinariseImage( IntPtr src, ref TDRect rect, int plane, int low, int high, IntPtr dst );


		/// <summary>
		/// The replacement for the obsolete SetMaxMemory, with two int limits in place of four.
		/// GetMaxMemoryEx reads them back through out parameters.
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobSetMaxMemoryEx", CharSet = CharSet.Ansi)]
		public static extern int SetMaxMemoryEx( IntPtr blobHandle, int numObjects, int numStreaks );


		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetMaxMemoryEx", CharSet = CharSet.Ansi)]
		public static extern int GetMaxMemoryEx( IntPtr blobHandle, out int numObjects, out int numStreaks );


		/// <summary>
		/// Returns the same center as GetCenter, but as doubles, so no pointer-size conversion is
		/// needed.
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetCenterEx", CharSet = CharSet.Ansi)]
		public static extern int GetCenterEx( IntPtr blobHandle, int blobNum, out double X, out double Y );


		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetNumFeretEx", CharSet = CharSet.Ansi)]
		public static extern int GetNumFeretEx( IntPtr blobHandle, out int numFeret );


		/// <summary>
		/// The caller allocates diameter, and the length argument is passed as a pointer-sized
		/// IntPtr rather than an int, so call sites must wrap the count, for example new IntPtr(n).
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetFeretDiameter", CharSet = CharSet.Ansi)]
		public static extern int GetFeretDiameter( IntPtr blobHandle, int blobNum, [Out, MarshalAs( UnmanagedType.LPArray )] double[] diameter, IntPtr arrlen );


		/// <summary>
		/// The diameter and angle arrays are filled in parallel against a single length argument,
		/// so both must be allocated to at least that length.
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetFeretDiameterAngle", CharSet = CharSet.Ansi)]
		public static extern int GetFeretDiameterAngle( IntPtr blobHandle, int blobNum, [Out, MarshalAs( UnmanagedType.LPArray )] double[] diameter, [Out, MarshalAs( UnmanagedType.LPArray )] double[] angle, IntPtr arrlen );


		/// <summary>
		/// The MinMax, Min and Max groups each come as three variants: a two-double form, a form
		/// that adds two angle outputs, and a BBox form that fills coordinate arrays.
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetFeretDiamMinMax", CharSet = CharSet.Ansi)]
		public static extern int GetFeretDiamMinMax( IntPtr blobHandle, int blobNum, out double min, out double max );


		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetFeretDiamMinMaxAngle", CharSet = CharSet.Ansi)]
		public static extern int GetFeretDiamMinMaxAngle( IntPtr blobHandle, int blobNum, out double min, out double max, out double anglemin, out double anglemax );


		/// <summary>
		/// Unlike GetFeretDiameter, the BBox variants take arrlen as a plain int. coordx and coordy
		/// must both hold at least arrlen pointer-sized entries.
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetFeretDiamMinMaxBBox", CharSet = CharSet.Ansi)]
		public static extern int GetFeretDiamMinMaxBBox( IntPtr blobHandle, int blobNum, [Out, MarshalAs( UnmanagedType.LPArray )] IntPtr[] coordx, [Out, MarshalAs( UnmanagedType.LPArray )] IntPtr[] coordy, int arrlen );


		/// <summary>
		/// Returns both a min and a max through out doubles, the same shape as GetFeretDiamMinMax.
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetFeretDiamMin", CharSet = CharSet.Ansi)]
		public static extern int GetFeretDiamMin( IntPtr blobHandle, int blobNum, out double min, out double max );


		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetFeretDiamMinAngle", CharSet = CharSet.Ansi)]
		public static extern int GetFeretDiamMinAngle( IntPtr blobHandle, int blobNum, out double min, out double max, out double anglemin, out double anglemax );


		/// <summary>
		/// Has the same array contract as GetFeretDiamMinMaxBBox: the caller sizes coordx and
		/// coordy, and arrlen is an int.
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetFeretDiamMinBBox", CharSet = CharSet.Ansi)]
		public static extern int GetFeretDiamMinBBox( IntPtr blobHandle, int blobNum, [Out, MarshalAs( UnmanagedType.LPArray )] IntPtr[] coordx, [Out, MarshalAs( UnmanagedType.LPArray )] IntPtr[] coordy, int arrlen );


		/// <summary>
		/// Also returns a min and a max through out doubles, matching the Min variant above.
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetFeretDiamMax", CharSet = CharSet.Ansi)]
		public static extern int GetFeretDiamMax( IntPtr blobHandle, int blobNum, out double min, out double max );


		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetFeretDiamMaxAngle", CharSet = CharSet.Ansi)]
		public static extern int GetFeretDiamMaxAngle( IntPtr blobHandle, int blobNum, out double min, out double max, out double anglemin, out double anglemax );


		/// <summary>
		/// Again the caller allocates both coordinate arrays, and arrlen is passed as an int.
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobGetFeretDiamMaxBBox", CharSet = CharSet.Ansi)]
		public static extern int GetFeretDiamMaxBBox( IntPtr blobHandle, int blobNum, [Out, MarshalAs( UnmanagedType.LPArray )] IntPtr[] coordx, [Out, MarshalAs( UnmanagedType.LPArray )] IntPtr[] coordy, int arrlen );


		/// <summary>
		/// The LS group shares the blob handle. LSStart, LSNext and LSEnd take nothing else and
		/// return the native int unchanged.
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobLSStart", CharSet = CharSet.Ansi)]
		public static extern int LSStart( IntPtr blobHandle );


		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobLSNext", CharSet = CharSet.Ansi)]
		public static extern int LSNext( IntPtr blobHandle );


		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobLSEnd", CharSet = CharSet.Ansi)]
		public static extern int LSEnd( IntPtr blobHandle );


		/// <summary>
		/// Returns a pointer-sized count through an out IntPtr, so it needs ToInt32 or ToInt64 at
		/// the call site.
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobLSGetOpenObjects", CharSet = CharSet.Ansi)]
		public static extern int LSGetOpenObjects( IntPtr blobHandle, out IntPtr openObjects );


		/// <summary>
		/// Returns a pointer-sized out IntPtr, converted the same way as LSGetOpenObjects.
		/// </summary>
		[DllImport(BLOBLIB, CallingConvention = CallingConvention.Winapi, EntryPoint = "BlobLSGetStartLine", CharSet = CharSet.Ansi)]
		public static extern int LSGetStartLine( IntPtr blobHandle, out IntPtr startLine );
		#endregion
	}
}
