using System;
using System.ComponentModel;
using System.Drawing;

namespace Cvb
{
	/// <summary>
	/// Defines a structure of 2 numbers to represents an x and y coordinate.
	/// </summary>
	public struct PointL
	{
		/// <summary>
		/// Creates a new Point-Instance.
		/// </summary>
		/// <param name="x">x value</param>
		/// <param name="y">y value</param>
		public PointL(long x, long y)
		{
			this.X = x;
			this.Y = y;
		}

		/// <summary>
		/// Returns whether the Point instance represents an empty coordinate.
		/// This property is read-only.
		/// </summary>
		[Browsable(false)]
		private bool IsEmpty
		{
			get
			{
				return this.X == 0 && this.Y == 0;
			}
		}

		/// <summary>
		/// Adds the values of a new Point to the x and y coordinates of another.
		/// </summary>
		/// <param name="p">original coordinate</param>
		/// <param name="sz">size coorsinate</param>
		public static PointL Add(PointL p, Size sz)
		{
			// Size components are int and widen to long here, so the sum cannot wrap at int range:
			// X = int.MaxValue plus Width = 1 gives 2147483648.
			return new PointL(p.X + sz.Width, p.Y + sz.Height);
		}

		/// <summary>
		/// Adds the values of a new Point to the x and y coordinates of another.
		/// </summary>
		/// <param name="p">original coordinate</param>
		/// <param name="sz">size coorsinate</param>
		public static PointL Add(Point p, Size sz)
		{
			return new PointL(p.X + sz.Width, p.Y + sz.Height);
		}

		/// <summary>
		/// Rounds a coordinate to the next highest integer value.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static PointL Ceiling(PointF value)
		{
			// Each axis rounds toward positive infinity, so (1.2, -1.8) becomes (2, -1).
			return new PointL((long)Math.Ceiling(value.X), (long)Math.Ceiling(value.Y));
		}

		/// <summary>
		/// Determines if the specified object is equal to the this Point.
		/// </summary>
		/// <param name="obj">An object.</param>
		/// <returns>Boolean value</returns>
		public override bool Equals(object obj)
		{
			// Only a boxed PointL can compare equal; a System.Drawing.Point with the same
			// coordinates gives false.
			if (!(obj is PointL))
				return false;

			PointL comp = (PointL)obj;
			return (comp.X == this.X) &&
				   (comp.Y == this.Y);
		}

		/// <summary>
		/// Gets a hash code.
		/// </summary>
		/// <returns>The hash code.</returns>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Translate a point.
		/// </summary>
		/// <param name="p">Point to translate.</param>
		public void Offset(PointL p)
		{
			// Offset changes this value in place. Called on a copy, such as a value returned by a
			// property or method, it leaves the original unchanged.
			this.X += p.X;
			this.Y += p.Y;
		}

		/// <summary>
		/// Translate a point.
		/// </summary>
		/// <param name="p">Point to translate.</param>
		public void Offset(Point p)
		{
			this.X += p.X;
			this.Y += p.Y;
		}

		/// <summary>
		/// Translate a point.
		/// </summary>
		/// <param name="x">Value to offset.</param>
		/// <param name="y">Value to offset.</param>
		public void Offset(long x, long y)
		{
			this.X += x;
			this.Y += y;
		}

		/// <summary>
		/// Round a point.
		/// </summary>
		/// <param name="value"></param>
		/// <returns>rounded point</returns>
		public static PointL Round(PointF value)
		{
			// Math.Round without a mode rounds halves to the nearest even number, so 2.5 gives 2,
			// 3.5 gives 4 and -2.5 gives -2.
			return new PointL((long)Math.Round(value.X), (long)Math.Round(value.Y));
		}

		/// <summary>
		/// Subtracts the x and y values of one Point and and a Size from the 
		/// corresponding values of a PointL.
		/// </summary>
		/// <param name="p">Original Point.</param>
		/// <param name="sz">Size to offset p.</param>
		public static PointL Subtract(PointL p, Size sz)
		{
			return new PointL(p.X - sz.Width, p.Y - sz.Height);
		}

		/// <summary>
		/// Subtracts the x and y values of one Point and and a Size from the 
		/// corresponding values of a PointL.
		/// </summary>
		/// <param name="p">Original Point.</param>
		/// <param name="sz">Size to offset p.</param>
		public static PointL Subtract(Point p, Size sz)
		{
			return new PointL(p.X - sz.Width, p.Y - sz.Height);
		}

		/// <summary>
		/// Overriden to show the values.
		/// </summary>
		/// <returns>2 comma separated values.</returns>
		public override string ToString()
		{
			// A point at x 3, y -4 prints as "(3, -4)".
			return string.Format("({0}, {1})", this.X, this.Y);
		}

		/// <summary>
		/// Returns the specified point as PointL.
		/// </summary>
		/// <param name="value">point to convert</param>
		/// <returns>converted point</returns>
		public static PointL Truncate(PointF value)
		{
			// The fraction is dropped toward zero, so (1.9, -1.9) becomes (1, -1), where Ceiling
			// would give (2, -1).
			return new PointL((long)Math.Truncate(value.X), (long)Math.Truncate(value.Y));
		}

		#region Private-variables
		private long xValue;
		private long yValue;
		#endregion

		#region Public-properties
		/// <summary>
		/// accessor for x
		/// </summary>
		public long X
		{
			get
			{
				return this.xValue;
			}
			// The setter is private, so after construction only the Offset methods change a
			// coordinate.
			private set
			{
				this.xValue = value;
			}
		}

		/// <summary>
		/// accessor for y
		/// </summary>
		public long Y
		{
			get
			{
				return this.yValue;
			}
			private set
			{
				this.yValue = value;
			}
		}
		#endregion
	}
}
