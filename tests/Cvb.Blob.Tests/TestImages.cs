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
			var pixels = rows.SelectMany(row => row.Select(c => (byte)(c == '#' ? 255 : c == '+' ? 100 : 0))).ToArray();
			var header = System.Text.Encoding.ASCII.GetBytes(string.Format("P5\n{0} {1}\n255\n", rows[0].Length, rows.Length));
			var path = Path.GetTempFileName();
			File.WriteAllBytes(path, header.Concat(pixels).ToArray());
			IntPtr img;
			Assert.Equal(0, ImageLib.LoadImageFile(path, out img));
			File.Delete(path);
			images.Add(img);
			return img;
		}

		public void Dispose()
		{
			foreach (var img in images)
				ImageLib.ReleaseObject(img);
		}
	}
}
