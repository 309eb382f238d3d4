using System.Runtime.InteropServices;

namespace Cvb.Image
{
	/// <summary>
	/// Rectangle of an image area; every side is inclusive.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct TDRect
	{
		/// <summary>
		/// left coordinate
		/// </summary>
		public int Left;

		/// <summary>
		/// top coordinate
		/// </summary>
		public int Top;

		/// <summary>
		/// right coordinate
		/// </summary>
		public int Right;

		/// <summary>
		/// bottom coordinate
		/// </summary>
		public int Bottom;
	}
}
