/*
 * Checks the shape measures on two objects built by the helpers: a 4 x 2 rectangle and a 4-pixel
 * diagonal bar. Each helper runs Exec first, and the tests read moments, perimeter transitions,
 * the convex hull over pixel corners and Feret diameters in a set number of directions by list
 * index. The int and long overloads are checked to agree, and a bad count or index is refused.
 */
using System;
using System.Drawing;
using System.Linq;
using Xunit;

namespace Cvb.Tests
{
	public class ShapeTests : TestImages
	{
		private static readonly double Root2 = Math.Sqrt(2);

		// A 4 x 2 rectangle from (1, 1) to (4, 2).
		private Blob.BLOB Rectangle()
		{
			var blob = Blob.Create(Image("......", ".####.", ".####.", "......"), 0);
			Assert.Equal(0, Blob.Exec(blob));
			return blob;
		}

		// The pixels (0, 0) to (3, 3).
		private Blob.BLOB DiagonalBar()
		{
			var blob = Blob.Create(Image("#...", ".#..", "..#.", "...#"), 0);
			Assert.Equal(0, Blob.Exec(blob));
			return blob;
		}

		[Fact]
		public void MomentsGiveTheAxesOfTheObject()
		{
			var blob = Rectangle();
			double min, max, ratio, angle;
			// The x values 1 to 4 have variance 1.25 and the y values 1 to 2 variance 0.25, giving
			// min 0.25, max 1.25, ratio 0.25 / 1.25 = 0.2 and angle 0 along x; the two points lie
			// on that long axis, from x 1 to x 4 at y 2.
			Assert.Equal(0, Blob.GetMoments(blob, 0, out min, out max, out ratio, out angle));
			Assert.Equal(new[] { 0.25, 1.25, 0.2, 0 }, new[] { min, max, ratio, angle }.Select(v => Math.Round(v, 9)));
			int x0, y0, x1, y1;
			Assert.Equal(0, Blob.GetMinMomentPoints(blob, 0, out x0, out y0, out x1, out y1));
			Assert.Equal(new[] { 1, 2, 4, 2 }, new[] { x0, y0, x1, y1 });
			Blob.Destroy(blob);

			blob = DiagonalBar();
			// For the bar, x and y each have variance 1.25 and their covariance is 1.25, giving
			// axes 0 and 2.5, ratio 0 and angle 45; the points are its two ends.
			Assert.Equal(0, Blob.GetMoments(blob, 0, out min, out max, out ratio, out angle));
			Assert.Equal(new[] { 0, 2.5, 0, 45 }, new[] { min, max, ratio, angle }.Select(v => Math.Round(v, 9)));
			long lx0, ly0, lx1, ly1;
			Assert.Equal(0, Blob.GetMinMomentPoints(blob, 0, out lx0, out ly0, out lx1, out ly1));
			Assert.Equal(new long[] { 0, 0, 3, 3 }, new[] { lx0, ly0, lx1, ly1 });
			Blob.Destroy(blob);
		}

		[Fact]
		public void PerimeterCountsTheTransitions()
		{
			// A 4 x 3 block and a ring of 8. For the block, 3 rows cross 2 boundaries each (x = 6)
			// and 4 columns 2 each (y = 8), so the perimeter is 14 and the ratio 14² / (16 · 12) -
			// 1.
			var blob = Blob.Create(Image("####.###", "####.#.#", "####.###"), 0);
			Assert.Equal(0, Blob.Exec(blob));
			int x, y, xy;
			double perimeter, ratio;
			Assert.Equal(0, Blob.GetPerimeter(blob, 0, out x, out y, out xy, out perimeter, out ratio));
			Assert.Equal(new[] { 6, 8, 14 }, new[] { x, y, xy });
			Assert.Equal(14, perimeter);
			Assert.Equal(196.0 / 192 - 1, ratio, 9);
			long lx, ly, lxy;
			// The ring's hole edges count too: 12 outer plus 4 inner gives 16, and 16² / (16 · 8)
			// - 1 = 1.
			Assert.Equal(0, Blob.GetPerimeter(blob, 1, out lx, out ly, out lxy, out perimeter, out ratio));
			Assert.Equal(new long[] { 8, 8, 16 }, new[] { lx, ly, lxy });
			Assert.Equal(1, ratio, 9);
			Blob.Destroy(blob);
		}

		[Fact]
		public void ConvexHullSpansTheCornersOfThePixels()
		{
			// The hull runs round the pixel corners (1, 1) to (5, 3): perimeter 12 and area 8,
			// both equal to the pixel figures, so both ratios are 1.
			var blob = Rectangle();
			double perimeter, area, areaRatio, perimeterRatio;
			Assert.Equal(0, Blob.GetConvex(blob, 0, out perimeter, out area, out areaRatio, out perimeterRatio));
			Assert.Equal(new double[] { 12, 8, 1, 1 }, new[] { perimeter, area, areaRatio, perimeterRatio });
			Blob.Destroy(blob);

			blob = DiagonalBar();
			// The bar's hull has corners (0, 0), (1, 0), (4, 3), (4, 4), (3, 4), (0, 1): four unit
			// sides and two of 3√2, area 16 - 2 · 4.5 = 7, which is 1.75 times the 4 pixels, and a
			// perimeter divided by the 16 pixel edges.
			Assert.Equal(0, Blob.GetConvex(blob, 0, out perimeter, out area, out areaRatio, out perimeterRatio));
			Assert.Equal(4 + 6 * Root2, perimeter, 9);
			Assert.Equal(new double[] { 7, 1.75 }, new[] { area, areaRatio });
			Assert.Equal((4 + 6 * Root2) / 16, perimeterRatio, 9);

			Point[] points;
			PointL[] pointsL;
			// With the default 4 directions there are 4 hull points; after SetNumFeret(8) there
			// are 8, and the Point and PointL overloads give the same ones.
			Assert.Equal(0, Blob.GetConvexPoints(blob, 0, out points));
			Assert.Equal(new[] { 4, 4, 0, 0 }, new[] { points[0].X, points[1].Y, points[2].X, points[3].Y });
			Assert.Equal(0, Blob.SetNumFeret(blob, 8));
			Assert.Equal(0, Blob.GetConvexPoints(blob, 0, out points));
			Assert.Equal(0, Blob.GetConvexPoints(blob, 0, out pointsL));
			Assert.Equal(8, pointsL.Length);
			Assert.Equal(new Point(4, 4), points[1]);
			Assert.Equal(new Point(0, 0), points[5]);
			Assert.Equal(points.Select(p => new PointL(p.X, p.Y)), pointsL);
			Blob.Destroy(blob);
		}

		[Fact]
		public void FeretDiametersMeasureTheHullInEachDirection()
		{
			var blob = Rectangle();
			int num;
			double[] diameters, angles;
			Assert.Equal(0, Blob.GetNumFeretEx(blob, out num));
			Assert.Equal(4, num);
			// The default 4 directions are 0, 45, 90 and 135 degrees over the hull (1, 1) to (5,
			// 3): width 4 and height 2, while x + y and x - y each span 6 over the corners, giving
			// 6 / √2 = 3√2 for both diagonals.
			Assert.Equal(0, Blob.GetFeretDiameter(blob, 0, out diameters));
			Assert.Equal(new[] { 4, 3 * Root2, 2, 3 * Root2 }.Select(v => Math.Round(v, 9)), diameters.Select(v => Math.Round(v, 9)));
			Assert.Equal(0, Blob.GetFeretDiameterAngle(blob, 0, out diameters, out angles));
			Assert.Equal(new double[] { 0, 45, 90, 135 }, angles);

			double min, max, angleMin, angleMax;
			// MinMax pairs the smallest (2 at 90) with the largest (3√2 at 45); Min pairs the
			// smallest with the diameter at right angles to it (4 at 0), and Max the largest with
			// the one at right angles (3√2 at 135).
			Assert.Equal(0, Blob.GetFeretDiamMinMax(blob, 0, out min, out max));
			Assert.Equal(0, Blob.GetFeretDiamMinMaxAngle(blob, 0, out min, out max, out angleMin, out angleMax));
			Assert.Equal(new[] { 2, 3 * Root2, 90, 45 }.Select(v => Math.Round(v, 9)), new[] { min, max, angleMin, angleMax }.Select(v => Math.Round(v, 9)));
			Assert.Equal(0, Blob.GetFeretDiamMin(blob, 0, out min, out max));
			Assert.Equal(0, Blob.GetFeretDiamMinAngle(blob, 0, out min, out max, out angleMin, out angleMax));
			Assert.Equal(new double[] { 2, 4, 90, 0 }, new[] { min, max, angleMin, angleMax }.Select(v => Math.Round(v, 9)));
			Assert.Equal(0, Blob.GetFeretDiamMax(blob, 0, out min, out max));
			Assert.Equal(0, Blob.GetFeretDiamMaxAngle(blob, 0, out min, out max, out angleMin, out angleMax));
			Assert.Equal(new[] { 3 * Root2, 3 * Root2, 135, 45 }.Select(v => Math.Round(v, 9)), new[] { min, max, angleMin, angleMax }.Select(v => Math.Round(v, 9)));

			Point[] box;
			PointL[] boxL;
			// Each box is bounded by the lines of its two diameters: MinMax by y 1 to 3 and x + y
			// 2 to 8, Min by y 1 to 3 and x 1 to 5, Max by x + y 2 to 8 and x - y -2 to 4.
			Assert.Equal(0, Blob.GetFeretDiamMinMaxBBox(blob, 0, out box));
			Assert.Equal(new[] { new Point(1, 1), new Point(-1, 3), new Point(5, 3), new Point(7, 1) }, box);
			Assert.Equal(0, Blob.GetFeretDiamMinMaxBBox(blob, 0, out boxL));
			Assert.Equal(box.Select(p => new PointL(p.X, p.Y)), boxL);
			Assert.Equal(0, Blob.GetFeretDiamMinBBox(blob, 0, out box));
			Assert.Equal(new[] { new Point(1, 1), new Point(1, 3), new Point(5, 3), new Point(5, 1) }, box);
			Assert.Equal(0, Blob.GetFeretDiamMinBBox(blob, 0, out boxL));
			Assert.Equal(box.Select(p => new PointL(p.X, p.Y)), boxL);
			Assert.Equal(0, Blob.GetFeretDiamMaxBBox(blob, 0, out box));
			Assert.Equal(new[] { new Point(3, -1), new Point(0, 2), new Point(3, 5), new Point(6, 2) }, box);
			Assert.Equal(0, Blob.GetFeretDiamMaxBBox(blob, 0, out boxL));
			Assert.Equal(box.Select(p => new PointL(p.X, p.Y)), boxL);

			// Two directions leave only 0 and 90 degrees.
			Assert.Equal(0, Blob.SetNumFeret(blob, 2));
			Assert.Equal(0, Blob.GetFeretDiameterAngle(blob, 0, out diameters, out angles));
			Assert.Equal(new double[] { 4, 2 }, diameters.Select(v => Math.Round(v, 9)));
			Assert.Equal(new double[] { 0, 90 }, angles);
			Blob.Destroy(blob);
		}

		[Fact]
		public void ShapeCallsRefuseBadCountsAndIndexes()
		{
			var blob = Rectangle();
			int num;
			// A count of 3 or 0 is refused, and the obsolete GetNumFeret still reads the default
			// 4.
			Assert.Equal(-3, Blob.SetNumFeret(blob, 3));
			Assert.Equal(-3, Blob.SetNumFeret(blob, 0));
#pragma warning disable 618
			Assert.Equal(0, Blob.GetNumFeret(blob, out num));
#pragma warning restore 618
			Assert.Equal(4, num);

			double a, b, c, d;
			int x, y, xy;
			Point[] points;
			// The rectangle is the only object, so indexes 1 and -1 fail with -1, and the points
			// array comes back null.
			Assert.Equal(-1, Blob.GetMoments(blob, 1, out a, out b, out c, out d));
			Assert.Equal(-1, Blob.GetPerimeter(blob, 1, out x, out y, out xy, out a, out b));
			Assert.Equal(-1, Blob.GetConvex(blob, 1, out a, out b, out c, out d));
			Assert.Equal(-1, Blob.GetConvexPoints(blob, 1, out points));
			Assert.Null(points);
			Assert.Equal(-1, Blob.GetFeretDiamMaxAngle(blob, -1, out a, out b, out c, out d));
			Assert.Equal(-1, Blob.GetFeretDiamMinBBox(blob, 1, out points));
			Blob.Destroy(blob);
		}
	}
}
