using System;

namespace Cvb
{
	/// <summary>
	/// Base of the objects that free their native handle when they are disposed.
	/// </summary>
	public abstract class SharedObj : IDisposable
	{
		/// <summary>
		/// Takes over a native handle.
		/// </summary>
		/// <param name="handle">native handle</param>
		/// <param name="addReference">whether the handle is shared with another owner</param>
		protected SharedObj(IntPtr handle, bool addReference)
		{
			this.Handle = handle;
		}

		/// <summary>
		/// The native handle; zero once disposed.
		/// </summary>
		public IntPtr Handle { get; protected set; }

		/// <summary>
		/// Returns whether the native handle has been freed.
		/// </summary>
		public bool Disposed
		{
			get
			{
				return this.Handle == IntPtr.Zero;
			}
		}

		/// <summary>
		/// Frees the native handle.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
		}

		/// <summary>
		/// Frees the native handle.
		/// </summary>
		/// <param name="disposing">true when called from Dispose</param>
		protected abstract void Dispose(bool disposing);
	}
}
