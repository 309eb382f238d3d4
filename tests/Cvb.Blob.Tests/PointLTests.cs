/*
 * Checks PointL's arithmetic with Size offsets and Point and PointL moves, its rounding from
 * PointF, and its equality and text form.
 */
using System.Drawing;
using Cvb;
using Xunit;

namespace Cvb.Tests
{
	public class PointLTests
	{
		[Fact]
		public void ArithmeticMovesAndRoundsBothCoordinates()
		{
			Assert.Equal(new PointL(4, 7), PointL.Add(new PointL(1, 2), new Size(3, 5)));
			Assert.Equal(new PointL(4, 7), PointL.Add(new Point(1, 2), new Size(3, 5)));
			Assert.Equal(new PointL(-2, -3), PointL.Subtract(new PointL(1, 2), new Size(3, 5)));
			Assert.Equal(new PointL(-2, -3), PointL.Subtract(new Point(1, 2), new Size(3, 5)));

			var p = new PointL(1, 2);
			p.Offset(new PointL(10, 20));
			p.Offset(new Point(100, 200));
			p.Offset(1000, 2000);
			Assert.Equal(new PointL(1111, 2222), p);
			Assert.Equal(1111, p.X);
			Assert.Equal(2222, p.Y);

			// 1.5 and -2.7 round to 2 and -3, go up to 2 and -2, and truncate toward zero to 1 and
			// -2.
			var f = new PointF(1.5f, -2.7f);
			Assert.Equal(new PointL(2, -3), PointL.Round(f));
			Assert.Equal(new PointL(2, -2), PointL.Ceiling(f));
			Assert.Equal(new PointL(1, -2), PointL.Truncate(f));

			Assert.NotEqual(new PointL(1, 2), new PointL(2, 1));
			// Equals is false for a Point with the same coordinates, so only PointL values compare
			// equal.
			Assert.False(new PointL(1, 2).Equals(new Point(1, 2)));
			Assert.Equal("(1111, 2222)", p.ToString());
		}
	}
}
