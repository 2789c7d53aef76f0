// Stand-in for Silverlight's System.Windows.Media.Imaging.WriteableBitmap: only its int[] Pixels,
// one ARGB value per pixel, row by row; nothing is rendered.
namespace System.Windows.Media.Imaging
{
    public class WriteableBitmap
    {
        public int[] Pixels { get; private set; }

        public WriteableBitmap(int pixelWidth, int pixelHeight)
        {
            Pixels = new int[pixelWidth * pixelHeight];
        }
    }
}
