/*
 * Plots PCM samples as dots into a WriteableBitmap, advancing one column for every samplesPerPixel
 * samples, with the data fed in chunks through Write.
 */
using System.Windows.Media.Imaging;

namespace BrivoTo.BaseLibrary
{
    public class VisualiserHelper
    {
		public WriteableBitmap Bitmap;

		int color = unchecked((int)0xFFFF0000);
		int halfHeight;
		int width;

		int samplesPerPixel;

		double zoom;

		int x;

		int rest;

		public VisualiserHelper(int width, int height, long totalbytes)
		{
            halfHeight = height / 2;
			this.width = width;
			// Example: 441000 bytes over a width of 500 give 220500 samples and 441 samples per
			// column.
			samplesPerPixel = (int)System.Math.Ceiling((double)(totalbytes / Helper.BYTES_PER_SAMPLE) / width);
			// Spreads the 65536 possible sample values over the height: with height 200, 32767
			// lands on row 199 and -32768 on row 0.
			zoom = height / 65535d;
			x = 0;
		}

		public void Write(byte[] data)
		{
			int length = data.Length / Helper.BYTES_PER_SAMPLE;
			for (int i = 0; i < length; i++)
			{
				var val = Helper.GetSampleAtPosition(data, i * Helper.BYTES_PER_SAMPLE);
				int resultY = (int)(val * zoom) + halfHeight;
				// Bitmap must be assigned before Write is called; Pixels is row-major with width
				// entries per row.
				Bitmap.Pixels[resultY * width + x] = color;
				// rest carries the sample count across calls, so columns advance every
				// samplesPerPixel samples of the whole stream rather than of each chunk.
				if ((i + rest + 1) % samplesPerPixel == 0)
					x++;
			}
			rest = (rest + length) % samplesPerPixel;

		}
    }
}
