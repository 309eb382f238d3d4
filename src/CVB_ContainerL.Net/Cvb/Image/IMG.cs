using System;

namespace Cvb.Image
{
	/// <summary>
	/// Handle of an image.
	/// </summary>
	public class IMG : OBJ
	{
		/// <summary>
		/// Creates an image handle from the native pointer of an image.
		/// </summary>
		/// <param name="handle">native pointer</param>
		public IMG(IntPtr handle)
			: base(handle)
		{
		}

		/// <summary>
		/// Creates an image handle from the native pointer of an image.
		/// </summary>
		/// <param name="handle">native pointer</param>
		public static implicit operator IMG(IntPtr handle)
		{
			return new IMG(handle);
		}
	}
}
