using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using BitMiracle.LibTiff.Classic;

namespace SELVILOR.SDK.Common.Imaging
{
    //Loads image files page by page and saves pages as fax TIFFs. The TIFF writing is LibTiff.NET's,
    //because Mono's GDI+ can write neither a 1-bit nor a multi-page TIFF.
    public static class ImageUtility
    {
        //A fax line is 1728 dots at 204 dots per inch, for Letter and A4 alike
        private const int FaxWidth = 1728;
        private const float FaxDpiX = 204f;

        //Every page of each file, in order
        public static List<PageImage> LoadImage(params string[] files)
        {
            var pages = new List<PageImage>();
            foreach (string file in files)
            {
                using (Image image = Image.FromFile(file))
                {
                    int count = image.GetFrameCount(FrameDimension.Page);
                    for (int i = 0; i < count; i++)
                    {
                        image.SelectActiveFrame(FrameDimension.Page, i);
                        var page = new Bitmap(image);
                        //A file without a resolution reads as 0 dpi on Mono, where .NET on Windows gives 96
                        page.SetResolution(image.HorizontalResolution > 0 ? image.HorizontalResolution : 96, image.VerticalResolution > 0 ? image.VerticalResolution : 96);
                        pages.Add(new PageImage(page));
                    }
                }
            }
            return pages;
        }

        public static void SaveAsFaxTiff(PageImage page, string path, FaxQuality quality, PaperSize paperSize)
        {
            SaveAsFaxTiff(new List<PageImage> { page }, path, quality, paperSize);
        }

        //One TIFF holding the pages in order: 1 bit, CCITT G4, 204 dpi across and 196 (Fine) or 98 (Normal) down
        public static void SaveAsFaxTiff(List<PageImage> pages, string path, FaxQuality quality, PaperSize paperSize)
        {
            float dpiY = quality == FaxQuality.Fine ? 196f : 98f;
            using (Tiff tiff = Tiff.Open(path, "w"))
            {
                for (int p = 0; p < pages.Count; p++)
                {
                    Bitmap source = pages[p].Image;
                    //The page's size at fax resolution, then the paper's
                    int width = (int)(source.Width * FaxDpiX / source.HorizontalResolution);
                    int height = (int)(source.Height * dpiY / source.VerticalResolution);
                    int paperWidth = width, paperHeight = height;
                    if (paperSize != PaperSize.Auto)
                    {
                        paperWidth = FaxWidth;
                        paperHeight = (int)(dpiY * (paperSize == PaperSize.A4 ? 297f / 25.4f : 11f));
                        float scale = Math.Min((float)paperWidth / width, (float)paperHeight / height);
                        width = (int)(width * scale);
                        height = (int)(height * scale);
                    }
                    using (var canvas = new Bitmap(paperWidth, paperHeight, PixelFormat.Format24bppRgb))
                    {
                        using (Graphics g = Graphics.FromImage(canvas))
                        {
                            g.Clear(Color.White);
                            g.DrawImage(source, 0, 0, width, height);
                        }
                        WritePage(tiff, canvas, dpiY, p, pages.Count);
                    }
                }
            }
        }

        //A pixel darker than mid grey turns black; 1 is black (min-is-white), as in fax TIFFs
        private static void WritePage(Tiff tiff, Bitmap canvas, float dpiY, int page, int pageCount)
        {
            tiff.SetField(TiffTag.SUBFILETYPE, FileType.PAGE);
            tiff.SetField(TiffTag.PAGENUMBER, page, pageCount);
            tiff.SetField(TiffTag.IMAGEWIDTH, canvas.Width);
            tiff.SetField(TiffTag.IMAGELENGTH, canvas.Height);
            tiff.SetField(TiffTag.BITSPERSAMPLE, 1);
            tiff.SetField(TiffTag.SAMPLESPERPIXEL, 1);
            tiff.SetField(TiffTag.COMPRESSION, Compression.CCITTFAX4);
            tiff.SetField(TiffTag.PHOTOMETRIC, Photometric.MINISWHITE);
            tiff.SetField(TiffTag.ROWSPERSTRIP, canvas.Height);
            tiff.SetField(TiffTag.XRESOLUTION, FaxDpiX);
            tiff.SetField(TiffTag.YRESOLUTION, dpiY);
            tiff.SetField(TiffTag.RESOLUTIONUNIT, ResUnit.INCH);

            BitmapData data = canvas.LockBits(new Rectangle(0, 0, canvas.Width, canvas.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            var pixels = new byte[data.Stride];
            var line = new byte[(canvas.Width + 7) / 8];
            for (int y = 0; y < canvas.Height; y++)
            {
                Marshal.Copy(data.Scan0 + y * data.Stride, pixels, 0, data.Stride);
                Array.Clear(line, 0, line.Length);
                for (int x = 0; x < canvas.Width; x++)
                {
                    if (pixels[3 * x] + pixels[3 * x + 1] + pixels[3 * x + 2] < 3 * 128)
                    {
                        line[x / 8] |= (byte)(0x80 >> (x % 8));
                    }
                }
                tiff.WriteScanline(line, y);
            }
            canvas.UnlockBits(data);
            tiff.WriteDirectory();
        }
    }
}
