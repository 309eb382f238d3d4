/*
 * Checks the calls that write or read image pixels: drawing one listed object into a result image,
 * marking a grey-value range inside a rectangle, and line-scan analysis that reads an image frame
 * by frame. Images come from TestImages and are read back as rows through Rows.
 */
using Cvb.Image;
using Xunit;

namespace Cvb.Tests
{
	public class ImageOutTests : TestImages
	{
		[Fact]
		public void ResultImageShowsOneListedObject()
		{
			// Object 0 is the pixel (0, 0) and object 1 the pair in column 2; the result image is
			// wholly rewritten, so drawing object 0 clears object 1.
			var blob = Blob.Create(Image("#..", "..#", "..#"), 0);
			Assert.Equal(0, Blob.Exec(blob));
			var result = Blank(3, 3);
			Assert.Equal(0, Blob.GetResultImage(blob, result, 1));
			Assert.Equal(new[] { "...", "..#", "..#" }, Rows(result));
			Assert.Equal(0, Blob.GetResultImage(blob, result, 0));
			Assert.Equal(new[] { "#..", "...", "..." }, Rows(result));

			Assert.Equal(-1, Blob.GetResultImage(blob, result, 2));
			// Index 2 is past the list (-1), and a result image of another size is refused (-3).
			Assert.Equal(-3, Blob.GetResultImage(blob, Blank(3, 4), 0));
			Blob.Destroy(blob);
		}

		[Fact]
		public void BinariseMarksTheRangeInsideTheRectangle()
		{
			var src = Image("#+.", "+#+", ".+#");
			var dst = Blank(3, 3);
			var rect = new TDRect { Left = 1, Top = 0, Right = 2, Bottom = 2 };
			// Only columns 1 and 2 are examined, and pixels from 50 to 150 become 255: the 100
			// pixels there give '.#.', '..#', '.#.', while column 0 and the 255 pixels become 0.
			Assert.Equal(0, Blob.BinariseImage(src, ref rect, 0, 50, 150, dst));
			Assert.Equal(new[] { ".#.", "..#", ".#." }, Rows(dst));

			Assert.Equal(-3, Blob.BinariseImage(src, ref rect, 0, 150, 50, dst));
			Assert.Equal(-3, Blob.BinariseImage(src, ref rect, 1, 50, 150, dst));
			Assert.Equal(-3, Blob.BinariseImage(src, ref rect, 0, 50, 150, Blank(2, 3)));
			rect.Right = 3;
			Assert.Equal(-3, Blob.BinariseImage(src, ref rect, 0, 50, 150, dst));
			rect = new TDRect { Left = 2, Top = 0, Right = 1, Bottom = 2 };
			Assert.Equal(-3, Blob.BinariseImage(src, ref rect, 0, 50, 150, dst));
		}

		[Fact]
		public void LineScanGrabsTheCurrentPixels()
		{
			var img = Image(
				"#.#.#",
				"###..",
				"....#");
			// The image holds the 5-pixel shape and single pixels at (4, 0) and (4, 2); before
			// LSStart, LSNext reports -2, and LSEnd and the open count report -1.
			var blob = Blob.Create(img, 0);
			long open, start;
			int num;
			Assert.Equal(-2, Blob.LSNext(blob));
			Assert.Equal(-1, Blob.LSEnd(blob));
			Assert.Equal(-1, Blob.LSGetOpenObjects(blob, out open));

			Assert.Equal(0, Blob.LSStart(blob));
			Assert.Equal(0, Blob.LSStart(blob));
			// A limit set after LSStart still applies: only the 5-pixel shape passes area 2 to 10.
			Assert.Equal(0, Blob.SetLimitArea(blob, 2, 10));
			Assert.Equal(0, Blob.LSNext(blob));
			Assert.Equal(0, Blob.GetNumBlobs(blob, out num));
			Assert.Equal(1, num);
			Assert.Equal(0, Blob.LSGetOpenObjects(blob, out open));
			Assert.Equal(2, open);
			Assert.Equal(0, Blob.LSGetStartLine(blob, out start));
			Assert.Equal(3, start);

			var rect = new TDRect { Left = 0, Top = 0, Right = 4, Bottom = 2 };
			// Overwriting img in place with a single 2-pixel run in row 1 feeds the second LSNext,
			// which reads the pixels as they are at that call; that run is the one object passing
			// the limit, and none stays open.
			Assert.Equal(0, Blob.BinariseImage(Image(".....", "...##", "....."), ref rect, 0, 255, 255, img));
			Assert.Equal(0, Blob.LSNext(blob));
			Assert.Equal(0, Blob.GetNumBlobs(blob, out num));
			Assert.Equal(1, num);
			Assert.Equal(0, Blob.LSGetOpenObjects(blob, out open));
			Assert.Equal(0, open);

			Assert.Equal(0, Blob.LSEnd(blob));
			Assert.Equal(0, Blob.LSEnd(blob));
			Assert.Equal(-2, Blob.LSNext(blob));
			Assert.Equal(-1, Blob.LSEnd(blob));
			Blob.Destroy(blob);
		}
	}
}
