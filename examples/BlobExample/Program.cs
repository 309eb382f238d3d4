/*
 * Loads the one image named on the command line, runs a blob analysis on its plane 0 and prints a
 * line of measurements for each object found. The image handle feeds Blob.Create. Per-object
 * results are read only after Exec and GetNumBlobs both return non-negative codes.
 */
using System;
using Cvb;
using Cvb.Image;

namespace BlobExample
{
	// Loads the image file named on the command line, analyses its plane 0 and prints the objects found.
	public static class Program
	{
		public static int Main(string[] args)
		{
			IntPtr image;
			// Negative return codes count as failure, and the || short-circuits, so no load is
			// tried when the argument count is wrong.
			if (args.Length != 1 || ImageLib.LoadImageFile(args[0], out image) < 0) {
				Console.Error.WriteLine("usage: BlobExample IMAGE (binary PGM or PPM)");
				return 1;
			}

			SharedBlob blob;
			Blob.Create(image, 0, out blob);
			using (blob) {
				int num;
				if (Blob.Exec(blob) < 0 || Blob.GetNumBlobs(blob, out num) < 0) {
					Console.Error.WriteLine("the analysis failed");
					return 1;
				}
				Console.WriteLine("{0} objects", num);
				// Objects are addressed by index 0 to num-1; when num is 0 only the count line is
				// printed.
				for (int i = 0; i < num; i++) {
					long size, x, y, dx, dy, numX, numY, numXY;
					double cx, cy, perimeter, ratio, convexPerimeter, convexArea, feretMin, feretMax;
					int holes;
					Blob.GetSize(blob, i, out size);
					Blob.GetBoundingBox(blob, i, out x, out y, out dx, out dy);
					Blob.GetCenterEx(blob, i, out cx, out cy);
					Blob.GetNumOfMeasHoles(blob, i, out holes);
					Blob.GetPerimeter(blob, i, out numX, out numY, out numXY, out perimeter, out ratio);
					Blob.GetConvex(blob, i, out convexPerimeter, out convexArea, out ratio, out ratio);
					Blob.GetFeretDiamMinMax(blob, i, out feretMin, out feretMax);
					Console.WriteLine("{0}: size {1}, box ({2}, {3}) {4} x {5}, centre ({6:F2}, {7:F2}), holes {8}, "
						+ "perimeter {9}, convex area {10}, Feret {11:F2} to {12:F2}",
						i, size, x, y, dx, dy, cx, cy, holes, perimeter, convexArea, feretMin, feretMax);
				}
			}
			// The image is released only after the using block has disposed the blob created from
			// it.
			ImageLib.ReleaseObject(image);
			return 0;
		}
	}
}
