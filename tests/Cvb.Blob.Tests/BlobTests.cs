/*
 * Exercises the blob analysis through Blob's calls on small images from TestImages, where by
 * default the 255 pixels form the objects and pixels touching even diagonally join. Each test
 * creates a handle from an image and plane, sets limits, sorting or memory caps, runs Exec (mostly
 * through Sizes), reads results by list index and destroys the handle. Settings keep their values
 * until Reset or the next setter, and Exec must run again before results reflect them. Return
 * codes follow one pattern: 0 success, -1 no current results, a bad index or a failed analysis, -2
 * a handle that is no blob, -3 a refused parameter.
 */
using System;
using System.Collections.Generic;
using Cvb.Image;
using Xunit;

namespace Cvb.Tests
{
	/// <summary>
	/// TestImages frees every image a test makes when xUnit disposes the test class; blob handles
	/// are destroyed by each test itself.
	/// </summary>
	public class BlobTests : TestImages
	{
		// Runs the analysis and returns the sizes of the listed objects, in list order.
		private static List<long> Sizes(Blob.BLOB blob)
		{
			// Exec runs again on every call, so a limit, sort or cap set just before shows in the
			// list; a failing Exec ends the test here rather than returning an empty list.
			Assert.Equal(0, Blob.Exec(blob));
			int num;
			Assert.Equal(0, Blob.GetNumBlobs(blob, out num));
			var sizes = new List<long>();
			for (int i = 0; i < num; i++) {
				long size;
				Assert.Equal(0, Blob.GetSize(blob, i, out size));
				sizes.Add(size);
			}
			return sizes;
		}

		[Fact]
		public void LifecycleCreatesResetsAndFreesHandles()
		{
			// The pixels (0, 0), (2, 0) and (2, 2) do not touch even diagonally, giving three
			// single pixels, and an area limit of 2 to 5 removes them all.
			var blob = Blob.Create(Image("#.#", "...", "..#"), 0);
			Assert.True(Blob.IsBlob(blob));
			Assert.Equal(0, Blob.SetLimitArea(blob, 2, 5));
			Assert.Empty(Sizes(blob));

			int low, high, num;
			// Reset puts the limits back to their defaults (area high becomes int.MaxValue) and
			// drops the results, so GetNumBlobs gives -1 until the next Exec.
			Assert.Equal(0, Blob.Reset(blob));
			Assert.Equal(0, Blob.GetLimitArea(blob, out low, out high));
			Assert.Equal(int.MaxValue, high);
			Assert.Equal(-1, Blob.GetNumBlobs(blob, out num));
			Assert.Equal(new long[] { 1, 1, 1 }, Sizes(blob));

			// A new image also drops the results; its run '##' becomes one object of 2.
			Assert.Equal(0, Blob.SetImage(blob, Image("##.", "...", "..."), 0));
			Assert.Equal(-1, Blob.GetNumBlobs(blob, out num));
			Assert.Equal(new long[] { 2 }, Sizes(blob));
			Blob.Destroy(blob);
			Assert.False(Blob.IsBlob(blob));

			// This overload hands back a disposable owner; the raw handle is kept to check that
			// disposing the owner destroyed the blob.
			SharedBlob shared;
			Blob.Create(Image("#.#"), 0, out shared);
			IntPtr handle = shared.Handle;
			using (shared) {
				Assert.True(Blob.IsBlob(shared));
				Assert.Equal(new long[] { 1, 1 }, Sizes(shared));
			}
			Assert.True(shared.Disposed);
			Assert.False(Blob.IsBlob(handle));
		}

		[Fact]
		public void CreateRefusesAMissingImageOrPlane()
		{
			// A zero image pointer and a plane the one-plane image lacks both yield a zero handle
			// rather than an exception, and SetImage reports the missing plane as -3.
			Assert.Equal(IntPtr.Zero, Blob.Create(new IMG(IntPtr.Zero), 0).ToIntPtr());
			var img = Image("#");
			Assert.Equal(IntPtr.Zero, Blob.Create(img, 1).ToIntPtr());
			var blob = Blob.Create(img, 0);
			Assert.Equal(-3, Blob.SetImage(blob, img, 1));
			Blob.Destroy(blob);
		}

		[Fact]
		public void ExecListsObjectsWithSizeBoxAndCentre()
		{
			// Objects are listed in the order of their first pixel, row by row: the 5-pixel shape
			// from row 1, the single pixel (5, 2), then the 3-pixel bar in row 4.
			var blob = Blob.Create(Image(
				"......",
				".##...",
				".###.#",
				"......",
				"...###"), 0);
			Assert.Equal(new long[] { 5, 1, 3 }, Sizes(blob));

			int x, y, dx, dy, size;
			// The box is x, y, width, height: the shape spans x 1 to 3 and y 1 to 2, giving 1, 1,
			// 3, 2, and the long overload reports the bar in row 4 as 3, 4, 3, 1.
			Assert.Equal(0, Blob.GetBoundingBox(blob, 0, out x, out y, out dx, out dy));
			Assert.Equal(new[] { 1, 1, 3, 2 }, new[] { x, y, dx, dy });
			long lx, ly, ldx, ldy;
			Assert.Equal(0, Blob.GetBoundingBox(blob, 2, out lx, out ly, out ldx, out ldy));
			Assert.Equal(new long[] { 3, 4, 3, 1 }, new[] { lx, ly, ldx, ldy });
			Assert.Equal(0, Blob.GetSize(blob, 1, out size));
			Assert.Equal(1, size);

			double cx, cy;
			// The centre is the mean of the pixel coordinates: x = (1+2+1+2+3)/5 = 1.8 and y =
			// (1+1+2+2+2)/5 = 1.6; the integer overload gives (2, 2), and the bar centred on x 4
			// in row 4 gives (4, 4).
			Assert.Equal(0, Blob.GetCenterEx(blob, 0, out cx, out cy));
			Assert.Equal(1.8, cx, 9);
			Assert.Equal(1.6, cy, 9);
			Assert.Equal(0, Blob.GetCenter(blob, 0, out x, out y));
			Assert.Equal(new[] { 2, 2 }, new[] { x, y });
			Assert.Equal(0, Blob.GetCenter(blob, 2, out lx, out ly));
			Assert.Equal(new long[] { 4, 4 }, new[] { lx, ly });

			double ms;
			// Only a non-negative time is checked, since its value depends on the machine.
			Assert.Equal(0, Blob.GetExecTime(blob, out ms));
			Assert.True(ms >= 0);
			Blob.Destroy(blob);
		}

		[Fact]
		public void ObjectFeatureChoosesTheObjectPixels()
		{
			// With '#' at 255 and '+' at 100, only the two 255 pixels are objects by default;
			// WHITE_TO_FEATURE at 100 adds the two 100 pixels, and BLACK_TO_FEATURE at 100 makes
			// the eight 0 pixels, all joined, one object.
			var blob = Blob.Create(Image(
				"#..+",
				"....",
				"+..#"), 0);
			Assert.Equal(new long[] { 1, 1 }, Sizes(blob));
			Assert.Equal(0, Blob.SetObjectFeature(blob, 100, Blob.TObjectFeature.WHITE_TO_FEATURE));
			Assert.Equal(new long[] { 1, 1, 1, 1 }, Sizes(blob));
			Assert.Equal(0, Blob.SetObjectFeature(blob, 100, Blob.TObjectFeature.BLACK_TO_FEATURE));
			Assert.Equal(new long[] { 8 }, Sizes(blob));

			int min, max;
			// A range selects the pixels between its bounds inclusive: 50 to 150 keeps the two 100
			// pixels, and 0 to 0 the eight 0 pixels.
			Assert.Equal(0, Blob.SetObjectFeatureRange(blob, 50, 150));
			Assert.Equal(0, Blob.GetObjectFeatureRange(blob, out min, out max));
			Assert.Equal(new[] { 50, 150 }, new[] { min, max });
			Assert.Equal(new long[] { 1, 1 }, Sizes(blob));
			Assert.Equal(0, Blob.SetObjectFeatureRange(blob, 0, 0));
			Assert.Equal(new long[] { 8 }, Sizes(blob));
			Blob.Destroy(blob);
		}

		[Fact]
		public void SetAreaAnalysesOnlyTheRectangle()
		{
			// The corner pixels touch the 3 x 2 block only diagonally yet join it, so the whole
			// image is one object of 8.
			var blob = Blob.Create(Image(
				"#....",
				".###.",
				".###.",
				"....#"), 0);
			Assert.Equal(new long[] { 8 }, Sizes(blob));
			// The numbers behave as plane, left, top, right, bottom, all inclusive: columns 2 to 4
			// and rows 0 to 2 hold four block pixels, whose box is 2, 1, 2, 2.
			Assert.Equal(0, Blob.SetArea(blob, 0, 2, 0, 4, 2));
			Assert.Equal(new long[] { 4 }, Sizes(blob));

			int x, y, dx, dy;
			Assert.Equal(0, Blob.GetBoundingBox(blob, 0, out x, out y, out dx, out dy));
			Assert.Equal(new[] { 2, 1, 2, 2 }, new[] { x, y, dx, dy });
			// Refused: right 5 past the last column 4, left 3 beyond right 2, and plane 1 on a
			// one-plane image.
			Assert.Equal(-3, Blob.SetArea(blob, 0, 3, 0, 5, 3));
			Assert.Equal(-3, Blob.SetArea(blob, 0, 3, 2, 2, 3));
			Assert.Equal(-3, Blob.SetArea(blob, 1, 0, 0, 1, 1));
			Blob.Destroy(blob);
		}

		[Fact]
		public void LimitsFilterTheObjects()
		{
			// Objects in list order: an 8-pixel ring with a one-pixel hole, a vertical bar of 3 at
			// x 4, a horizontal bar of 3 in row 1 and a single pixel at (10, 2).
			var blob = Blob.Create(Image(
				"###.#......",
				"#.#.#.###..",
				"###.#.....#"), 0);
			int low, high;
			// Area 2 to 7 keeps both bars; the ring (8) and the single pixel (1) fall outside.
			Assert.Equal(0, Blob.SetLimitArea(blob, 2, 7));
			Assert.Equal(0, Blob.GetLimitArea(blob, out low, out high));
			Assert.Equal(new[] { 2, 7 }, new[] { low, high });
			Assert.Equal(new long[] { 3, 3 }, Sizes(blob));

			// Reset clears the previous limit so each limit below acts alone: height 3 keeps the
			// ring and the vertical bar, width 1 the vertical bar and the single pixel, and one to
			// five holes only the ring.
			Blob.Reset(blob);
			Assert.Equal(0, Blob.SetLimitHeight(blob, 3, 3));
			Assert.Equal(0, Blob.GetLimitHeight(blob, out low, out high));
			Assert.Equal(new[] { 3, 3 }, new[] { low, high });
			Assert.Equal(new long[] { 8, 3 }, Sizes(blob));

			Blob.Reset(blob);
			Assert.Equal(0, Blob.SetLimitWidth(blob, 1, 1));
			Assert.Equal(0, Blob.GetLimitWidth(blob, out low, out high));
			Assert.Equal(new[] { 1, 1 }, new[] { low, high });
			Assert.Equal(new long[] { 3, 1 }, Sizes(blob));

			Blob.Reset(blob);
			Assert.Equal(0, Blob.SetLimitNoHoles(blob, 1, 5));
			Assert.Equal(0, Blob.GetLimitNoHoles(blob, out low, out high));
			Assert.Equal(new[] { 1, 5 }, new[] { low, high });
			Assert.Equal(new long[] { 8 }, Sizes(blob));

			// Without a Reset the hole-count limit stays; once only holes of area 2 to 9 are
			// measured, the ring's 1-pixel hole no longer counts, so no object has 1 to 5 measured
			// holes.
			Assert.Equal(0, Blob.SetHoleLimitArea(blob, 2, 9));
			Assert.Equal(0, Blob.SetLimitNoMeasHoles(blob, 1, 5));
			Assert.Equal(0, Blob.GetLimitNoMeasHoles(blob, out low, out high));
			Assert.Equal(new[] { 1, 5 }, new[] { low, high });
			Assert.Empty(Sizes(blob));
			Blob.Destroy(blob);
		}

		[Fact]
		public void HolesAreCountedAndMeasured()
		{
			// The left object is 21 pixels less holes of 1 and 2 pixels, 18 in all; the right ring
			// of 8 has one 1-pixel hole.
			var blob = Blob.Create(Image(
				"#######.###",
				"#.#..##.#.#",
				"#######.###"), 0);
			int holes, meas, euler, low, high;
			Assert.Equal(new long[] { 18, 8 }, Sizes(blob));
			// GetNumOfHoles takes no index and gives 3, the holes of both objects together; the
			// Euler number of object 0 is 1 object minus 2 holes = -1.
			Assert.Equal(0, Blob.GetNumOfHoles(blob, out holes));
			Assert.Equal(3, holes);
			Assert.Equal(0, Blob.GetNumOfMeasHoles(blob, 0, out meas));
			Assert.Equal(2, meas);
			Assert.Equal(0, Blob.GetEuler(blob, 0, out euler));
			Assert.Equal(-1, euler);

			// Sizes runs Exec again so the new hole limit applies: in object 0 only the 2-pixel
			// hole stays measured, and the ring's 1-pixel hole does not.
			Assert.Equal(0, Blob.SetHoleLimitArea(blob, 2, 2));
			Assert.Equal(0, Blob.GetHoleLimitArea(blob, out low, out high));
			Assert.Equal(new[] { 2, 2 }, new[] { low, high });
			Sizes(blob);
			Assert.Equal(0, Blob.GetNumOfMeasHoles(blob, 0, out meas));
			Assert.Equal(1, meas);
			Assert.Equal(0, Blob.GetNumOfMeasHoles(blob, 1, out meas));
			Assert.Equal(0, meas);

			// Width 1 keeps the 1-pixel hole of object 0, while height 2 to 3 keeps none, as every
			// hole is one row high.
			Blob.Reset(blob);
			Assert.Equal(0, Blob.SetHoleLimitWidth(blob, 1, 1));
			Assert.Equal(0, Blob.GetHoleLimitWidth(blob, out low, out high));
			Assert.Equal(new[] { 1, 1 }, new[] { low, high });
			Sizes(blob);
			Assert.Equal(0, Blob.GetNumOfMeasHoles(blob, 0, out meas));
			Assert.Equal(1, meas);

			Blob.Reset(blob);
			Assert.Equal(0, Blob.SetHoleLimitHeight(blob, 2, 3));
			Assert.Equal(0, Blob.GetHoleLimitHeight(blob, out low, out high));
			Assert.Equal(new[] { 2, 3 }, new[] { low, high });
			Sizes(blob);
			Assert.Equal(0, Blob.GetNumOfMeasHoles(blob, 0, out meas));
			Assert.Equal(0, meas);
			Blob.Destroy(blob);
		}

		[Fact]
		public void TouchBorderDropsObjectsOnSidesNotAllowed()
		{
			// Five objects: a pixel on the top edge, a pair on the left edge, a pair on the right
			// edge, an inner pixel and a bar of 3 on the bottom and right edges.
			var blob = Blob.Create(Image(
				"..#....",
				".......",
				"##...##",
				"...#...",
				".......",
				"....###"), 0);
			Assert.Equal(new long[] { 1, 2, 2, 1, 3 }, Sizes(blob));
			Blob.TBorderMask mask;
			// The mask lists the sides an object may touch: with top and left, the right pair and
			// the bottom-right bar are dropped; with only bottom, just the inner pixel remains,
			// since the bar also touches the right.
			Assert.Equal(0, Blob.SetObjectTouchBorder(blob, Blob.TBorderMask.TOP | Blob.TBorderMask.LEFT));
			Assert.Equal(0, Blob.GetObjectTouchBorder(blob, out mask));
			Assert.Equal(Blob.TBorderMask.TOP | Blob.TBorderMask.LEFT, mask);
			Assert.Equal(new long[] { 1, 2, 1 }, Sizes(blob));
			Assert.Equal(0, Blob.SetObjectTouchBorder(blob, Blob.TBorderMask.BOTTOM));
			Assert.Equal(new long[] { 1 }, Sizes(blob));
			Blob.Destroy(blob);
		}

		[Fact]
		public void SortOrdersAndCutsTheList()
		{
			// Objects in list order: a 2 x 2 block at the top right (4), the pixel (0, 1) (1) and
			// a bar of 3 in row 3.
			var blob = Blob.Create(Image(
				"....##",
				"#...##",
				"......",
				".###.."), 0);
			// Sorting by size falling with a count of 2 keeps the two largest, 4 and 3.
			Assert.Equal(0, Blob.SetSortMode(blob, Blob.TSortMode.SIZE, 0, 0, 2, Blob.TSortOrder.FALLING));
			Assert.Equal(new long[] { 4, 3 }, Sizes(blob));
			// Sort reorders the current two-object list without a new Exec, giving 3 then 4; the
			// next Exec sorts rising first and then cuts to two, keeping 1 and 3.
			Assert.Equal(0, Blob.SetSortParameter(blob, Blob.TSortMode.SIZE, 0, 0, Blob.TSortOrder.RISING));
			Assert.Equal(0, Blob.Sort(blob));
			int num;
			long size;
			Assert.Equal(0, Blob.GetSize(blob, 0, out size));
			Assert.Equal(3, size);
			Assert.Equal(0, Blob.GetNumBlobs(blob, out num));
			Assert.Equal(2, num);
			Assert.Equal(new long[] { 1, 3 }, Sizes(blob));

			// A count of 0 leaves the list uncut.
			Assert.Equal(0, Blob.SetNumBlobs(blob, 0));
			Assert.Equal(0, Blob.SetSortParameter(blob, Blob.TSortMode.POSX, 0, 0, Blob.TSortOrder.RISING));
			Assert.Equal(new long[] { 1, 3, 4 }, Sizes(blob));
			Assert.Equal(0, Blob.SetSortParameter(blob, Blob.TSortMode.POSY, 0, 0, Blob.TSortOrder.FALLING));
			Assert.Equal(new long[] { 3, 1, 4 }, Sizes(blob));
			// The order 4, 3, 1 matches the distances from (5, 3) to the object centres: about
			// 2.55 to (4.5, 0.5), 3 to (2, 3) and 5.39 to (0, 1).
			Assert.Equal(0, Blob.SetSortParameter(blob, Blob.TSortMode.DISTANCE, 5, 3, Blob.TSortOrder.RISING));
			Assert.Equal(new long[] { 4, 3, 1 }, Sizes(blob));
			// UNSORTED gives back the order of first pixels.
			Assert.Equal(0, Blob.SetSortParameter(blob, Blob.TSortMode.UNSORTED, 0, 0, Blob.TSortOrder.RISING));
			Assert.Equal(new long[] { 4, 1, 3 }, Sizes(blob));
			Blob.Destroy(blob);
		}

		[Fact]
		public void ExtractionModeIsKeptAndEveryResultComputed()
		{
			// The extraction mode starts as NONE; with PERIMETER set, sizes and the centre (0.5
			// for the pair at x 0 and 1) are still computed.
			var blob = Blob.Create(Image("##.#"), 0);
			Blob.TExtractionMode mode;
			Assert.Equal(0, Blob.GetExtractionMode(blob, out mode));
			Assert.Equal(Blob.TExtractionMode.NONE, mode);
			Assert.Equal(0, Blob.SetExtractionMode(blob, Blob.TExtractionMode.PERIMETER));
			Assert.Equal(0, Blob.GetExtractionMode(blob, out mode));
			Assert.Equal(Blob.TExtractionMode.PERIMETER, mode);
			Assert.Equal(new long[] { 2, 1 }, Sizes(blob));
			double x, y;
			Assert.Equal(0, Blob.GetCenterEx(blob, 0, out x, out y));
			Assert.Equal(0.5, x, 9);
			Blob.Destroy(blob);
		}

		[Fact]
		public void MemoryCapsFailTheAnalysis()
		{
			// Two 8-pixel rings, each made of 4 horizontal runs (one in row 0, two in row 1, one
			// in row 2), so the image holds 2 objects and 8 runs.
			var blob = Blob.Create(Image(
				"###.###",
				"#.#.#.#",
				"###.###"), 0);
			int objects, streaks, blobs, holes, swObjects, swHoles, num;
			// An object cap of 1 fails Exec and leaves no results; with 2 objects a second cap of
			// 7 still fails and 8 passes, matching the 8 runs.
			Assert.Equal(0, Blob.SetMaxMemoryEx(blob, 1, 0));
			Assert.Equal(-1, Blob.Exec(blob));
			Assert.Equal(-1, Blob.GetNumBlobs(blob, out num));
			Assert.Equal(0, Blob.SetMaxMemoryEx(blob, 2, 7));
			Assert.Equal(-1, Blob.Exec(blob));
			Assert.Equal(0, Blob.SetMaxMemoryEx(blob, 2, 8));
			Assert.Equal(0, Blob.GetMaxMemoryEx(blob, out objects, out streaks));
			Assert.Equal(new[] { 2, 8 }, new[] { objects, streaks });
			Assert.Equal(2, Sizes(blob).Count);

#pragma warning disable 618
			// The obsolete call stores its four values, and its first one also becomes the object
			// cap read back by GetMaxMemoryEx; with 1, 1, 1, 0 the analysis of the two rings
			// fails, while 1, 1, 1, 1 lets it pass.
			Assert.Equal(0, Blob.SetMaxMemory(blob, 1, 1, 1, 0));
			Assert.Equal(0, Blob.GetMaxNumBlobs(blob, out blobs, out holes, out swObjects, out swHoles));
			Assert.Equal(new[] { 1, 1, 1, 0 }, new[] { blobs, holes, swObjects, swHoles });
			Assert.Equal(0, Blob.GetMaxMemoryEx(blob, out objects, out streaks));
			Assert.Equal(1, objects);
			Assert.Equal(-1, Blob.Exec(blob));
			Assert.Equal(0, Blob.SetMaxMemory(blob, 1, 1, 1, 1));
#pragma warning restore 618
			Assert.Equal(2, Sizes(blob).Count);
			Blob.Destroy(blob);
		}

		[Fact]
		public void ParametersOutOfOrderAreRefused()
		{
			// A refused setter leaves the stored values untouched: the area limit reads back as
			// the defaults 0 and int.MaxValue.
			var blob = Blob.Create(Image("#"), 0);
			int low, high;
			Assert.Equal(-3, Blob.SetLimitArea(blob, 5, 4));
			Assert.Equal(-3, Blob.SetHoleLimitWidth(blob, 5, 4));
			Assert.Equal(-3, Blob.SetObjectFeatureRange(blob, 200, 100));
			Assert.Equal(0, Blob.GetLimitArea(blob, out low, out high));
			Assert.Equal(new[] { 0, int.MaxValue }, new[] { low, high });
			Blob.Destroy(blob);
		}

		[Fact]
		public void HandlesThatAreNotBlobsAreRefused()
		{
			// After Destroy every call on the handle reports -2, as does a zero handle; a second
			// Destroy on the same handle must not throw.
			var blob = Blob.Create(Image("#"), 0);
			Blob.Destroy(blob);
			int num;
			Assert.Equal(-2, Blob.Exec(blob));
			Assert.Equal(-2, Blob.SetLimitArea(blob, 0, 1));
			Assert.Equal(-2, Blob.GetNumBlobs(blob, out num));
			Assert.Equal(-2, Blob.Reset(new Blob.BLOB(IntPtr.Zero)));
			Blob.Destroy(blob);
		}

		[Fact]
		public void ResultsNeedAnExecAndAListedObject()
		{
			// Before the first Exec the results, the exec time and Sort all report -1; afterwards
			// index 0 is the one object, and indexes 1 and -1 are refused.
			var blob = Blob.Create(Image("#."), 0);
			int num, size, euler;
			double ms;
			Assert.Equal(-1, Blob.GetNumBlobs(blob, out num));
			Assert.Equal(-1, Blob.GetSize(blob, 0, out size));
			Assert.Equal(-1, Blob.GetExecTime(blob, out ms));
			Assert.Equal(-1, Blob.Sort(blob));
			Assert.Equal(0, Blob.Exec(blob));
			Assert.Equal(0, Blob.GetSize(blob, 0, out size));
			Assert.Equal(-1, Blob.GetSize(blob, 1, out size));
			Assert.Equal(-1, Blob.GetSize(blob, -1, out size));
			Assert.Equal(-1, Blob.GetEuler(blob, 1, out euler));
			Blob.Destroy(blob);
		}
	}
}
