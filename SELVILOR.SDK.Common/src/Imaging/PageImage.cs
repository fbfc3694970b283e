using System.Drawing;

namespace SELVILOR.SDK.Common.Imaging
{
    //One page (frame) of an image file, at the file's resolution
    public class PageImage
    {
        public Bitmap Image { get; }

        public PageImage(Bitmap image)
        {
            Image = image;
        }
    }
}
