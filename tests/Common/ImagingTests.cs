/*
 * Writes a small grey two-page TIFF with LibTiff, then puts it through ImageUtility's loading and
 * fax saving. The output is read back with LibTiff to check the page count, 1-bit CCITT G4
 * compression, pixel size and vertical resolution. One test splits the pages into single fax files
 * and joins them again. The other fits one page to letter size at normal quality.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BitMiracle.LibTiff.Classic;
using SELVILOR.SDK.Common.Imaging;
using Xunit;

namespace Tests.Common
{
    public class ImagingTests
    {
        /// <summary>
        /// Shared scratch folder; each run overwrites the same file names.
        /// </summary>
        static readonly string Dir = Path.Combine(Path.GetTempPath(), "ImagingTests");

        // A 2-page grey TIFF at 100 dpi, 200x300 pixels a page, its left 50 columns black.
        static string TwoPageTiff()
        {
            Directory.CreateDirectory(Dir);
            string path = Path.Combine(Dir, "in.tif");
            using (Tiff t = Tiff.Open(path, "w"))
                for (int p = 0; p < 2; p++)
                {
                    t.SetField(TiffTag.IMAGEWIDTH, 200);
                    t.SetField(TiffTag.IMAGELENGTH, 300);
                    t.SetField(TiffTag.BITSPERSAMPLE, 8);
                    t.SetField(TiffTag.SAMPLESPERPIXEL, 1);
                    t.SetField(TiffTag.PHOTOMETRIC, Photometric.MINISBLACK);
                    t.SetField(TiffTag.XRESOLUTION, 100.0);
                    t.SetField(TiffTag.YRESOLUTION, 100.0);
                    t.SetField(TiffTag.RESOLUTIONUNIT, ResUnit.INCH);
                    // Grey value 0 is black under MINISBLACK, so columns 0 to 49 are black and the
                    // rest white.
                    byte[] row = Enumerable.Range(0, 200).Select(x => (byte)(x < 50 ? 0 : 255)).ToArray();
                    for (int y = 0; y < 300; y++) t.WriteScanline(row, y);
                    // Ends the page, so the loop leaves two directories, one per page.
                    t.WriteDirectory();
                }
            return path;
        }

        static void AssertFax(string path, int pages, int width, int height, double dpiY)
        {
            using (Tiff t = Tiff.Open(path, "r"))
            {
                Assert.Equal(pages, t.NumberOfDirectories());
                Assert.Equal(1, t.GetField(TiffTag.BITSPERSAMPLE)[0].ToInt());
                Assert.Equal(Compression.CCITTFAX4, (Compression)t.GetField(TiffTag.COMPRESSION)[0].ToInt());
                Assert.Equal(width, t.GetField(TiffTag.IMAGEWIDTH)[0].ToInt());
                Assert.Equal(height, t.GetField(TiffTag.IMAGELENGTH)[0].ToInt());
                // Precision 1 compares the resolution rounded to one decimal place.
                Assert.Equal(dpiY, t.GetField(TiffTag.YRESOLUTION)[0].ToDouble(), 1);
            }
        }

        [Fact]
        public void Imaging_SplitsPagesToFaxTiffs_AndCombinesThem()
        {
            // As Doc.ProcessDocFile splits a printed TIFF and Doc.CombineAndSaveAs joins the pages again.
            List<PageImage> pages = ImageUtility.LoadImage(TwoPageTiff());
            Assert.Equal(2, pages.Count);
            var files = new List<string>();
            for (int i = 0; i < pages.Count; i++)
            {
                files.Add(Path.Combine(Dir, "pg" + i + ".tif"));
                ImageUtility.SaveAsFaxTiff(pages[i], files[i], FaxQuality.Fine, PaperSize.Auto);
            }
            string combined = Path.Combine(Dir, "all.tif");
            // Loading several paths yields one page list, saved as a single multi-page file.
            ImageUtility.SaveAsFaxTiff(ImageUtility.LoadImage(files.ToArray()), combined, FaxQuality.Fine, PaperSize.Auto);

            // 2 inches by 3 at 204 x 196 dpi, still black on the left and white on the right.
            AssertFax(combined, 2, 408, 588, 196);
            List<PageImage> back = ImageUtility.LoadImage(combined);
            Assert.Equal(2, back.Count);
            // Column 50 scales to about 102 at 204 dpi, so x=10 is still black and x=300 white.
            Assert.Equal(0, back[1].Image.GetPixel(10, 10).R);
            Assert.Equal(255, back[1].Image.GetPixel(300, 10).R);
        }

        [Fact]
        public void Imaging_LetterAtNormal_FitsPageToFaxWidthAndLetterLength()
        {
            string path = Path.Combine(Dir, "letter.tif");
            ImageUtility.SaveAsFaxTiff(ImageUtility.LoadImage(TwoPageTiff())[0], path, FaxQuality.Normal, PaperSize.Letter);
            // Normal quality gives 98 dpi vertically, and 11 inches at 98 dpi is 1078 rows.
            AssertFax(path, 1, 1728, 1078, 98);
        }
    }
}
