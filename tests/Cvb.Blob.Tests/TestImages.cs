using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cvb.Image;
using Xunit;

namespace Cvb.Tests
{
	// Makes the images of a test through the host's image calls and frees them afterwards.
	public abstract class TestImages : IDisposable
	{
		private readonly List<IntPtr> images = new List<IntPtr>();

		// One row a string: '#' is 255, '+' is 100, any other character 0.
		protected IMG Image(params string[] rows)
		{
			// Every row must be as long as the first, whose length the header gives as the width.
			var pixels = rows.SelectMany(row => row.Select(c => (byte)(c == '#' ? 255 : c == '+' ? 100 : 0))).ToArray();
			// Binary PGM header; the loader takes only maxval 255.
			var header = System.Text.Encoding.ASCII.GetBytes(string.Format("P5\n{0} {1}\n255\n", rows[0].Length, rows.Length));
			var path = Path.GetTempFileName();
			File.WriteAllBytes(path, header.Concat(pixels).ToArray());
			IntPtr img;
			Assert.Equal(0, ImageLib.LoadImageFile(path, out img));
			File.Delete(path);
			images.Add(img);
			return img;
		}

		// An all-zero image of one plane.
		protected IMG Blank(int width, int height)
		{
			IntPtr img;
			Assert.Equal(0, ImageLib.CreateGenericImage(1, width, height, out img));
			images.Add(img);
			return img;
		}

		// The rows of a one-plane image, written as Image takes them ('#' for 255, '.' for 0).
		protected static string[] Rows(IMG img)
		{
			var path = Path.GetTempFileName();
			Assert.Equal(0, ImageLib.SaveImageFile(img, path));
			// Latin-1 maps each byte to the char of the same value, so 255 and 0 survive the read.
			var text = File.ReadAllText(path, System.Text.Encoding.Latin1);
			File.Delete(path);
			// Splitting into at most 4 parts keeps newline bytes (10) inside the pixel data; any
			// value other than 0 or 255 becomes '?'.
			var header = text.Split('\n', 4);
			var width = int.Parse(header[1].Split(' ')[0]);
			var pixels = header[3].Select(c => c == (char)255 ? '#' : c == (char)0 ? '.' : '?');
			return pixels.Chunk(width).Select(row => new string(row)).ToArray();
		}

		public void Dispose()
		{
			// xUnit disposes each test's instance, so every image made in a test is freed after
			// it.
			foreach (var img in images)
				ImageLib.ReleaseObject(img);
		}
	}
}
