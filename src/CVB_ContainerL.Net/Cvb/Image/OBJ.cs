using System;

namespace Cvb.Image
{
	/// <summary>
	/// Handle of an object of the native libraries.
	/// </summary>
	public class OBJ
	{
		/// <summary>
		/// Creates a handle from its numeric value.
		/// </summary>
		/// <param name="handle">handle value</param>
		public OBJ(int handle)
			: this(new IntPtr(handle))
		{
		}

		/// <summary>
		/// Creates a handle from its numeric value.
		/// </summary>
		/// <param name="handle">handle value</param>
		public OBJ(long handle)
			: this(new IntPtr(handle))
		{
		}

		/// <summary>
		/// Creates a handle from a native pointer.
		/// </summary>
		/// <param name="handle">native pointer</param>
		public OBJ(IntPtr handle)
		{
			this.handleValue = handle;
		}

		/// <summary>
		/// Returns the native pointer of the handle.
		/// </summary>
		/// <returns>native pointer</returns>
		public IntPtr ToIntPtr()
		{
			return this.handleValue;
		}

		/// <summary>
		/// Hands the native pointer of a handle to the native libraries.
		/// </summary>
		/// <param name="obj">handle; null is the null pointer</param>
		public static implicit operator IntPtr(OBJ obj)
		{
			return obj != null ? obj.ToIntPtr() : IntPtr.Zero;
		}

		#region Private-variables
		private IntPtr handleValue;
		#endregion
	}
}
