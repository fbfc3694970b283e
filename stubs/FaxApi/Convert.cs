// Stand-in for the fax service's document conversion: turns an uploaded file into fax TIFF pages.
// Images go through .NET imaging (System.Drawing, one page per TIFF frame); PDF, PS and EPS through ghostscript.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace FaxApi
{
	static class FaxConverter
	{
		static readonly string[] Images = { ".bmp", ".gif", ".jpg", ".jpeg", ".png", ".tif", ".tiff" };
		static readonly string[] Documents = { ".pdf", ".ps", ".eps" };

		/// <summary>The fax pages (TIFF files) of one document at 204 dpi across and 196 ("Fine") or 98 dpi down.</summary>
		public static List<byte[]> ToFaxPages(string filename, byte[] contents, string quality)
		{
			string type = Path.GetExtension(filename ?? "").ToLowerInvariant();
			int dpiY = string.Equals(quality, "Fine", StringComparison.OrdinalIgnoreCase) ? 196 : 98;
			if (Images.Contains(type))
				return FromImage(contents, dpiY);
			if (Documents.Contains(type))
				return FromDocument(type, contents, dpiY);
			throw new Fail("Unsupported file type: " + (type == "" ? filename : type));
		}

		// Each frame becomes a black-and-white page: one source pixel per dot across, height scaled to the fax lines.
		static List<byte[]> FromImage(byte[] contents, int dpiY)
		{
			var pages = new List<byte[]>();
			Image image;
			try { image = Image.FromStream(new MemoryStream(contents)); }
			catch (ArgumentException) { throw new Fail("The image could not be read."); }
			using (image)
			{
				for (int f = 0; f < image.GetFrameCount(FrameDimension.Page); f++)
				{
					image.SelectActiveFrame(FrameDimension.Page, f);
					int width = Math.Min(image.Width, 1728);
					using (var page = new Bitmap(width, Math.Max(1, image.Height * width / image.Width * dpiY / 204), PixelFormat.Format24bppRgb))
					{
						page.SetResolution(204, dpiY);
						using (Graphics g = Graphics.FromImage(page))
						{
							g.Clear(Color.White);
							g.DrawImage(image, 0, 0, page.Width, page.Height);
						}
						Threshold(page);
						var tiff = new MemoryStream();
						var ccitt4 = new EncoderParameters(1);
						ccitt4.Param[0] = new EncoderParameter(Encoder.Compression, (long)EncoderValue.CompressionCCITT4);
						page.Save(tiff, ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Tiff.Guid), ccitt4);
						pages.Add(tiff.ToArray());
					}
				}
			}
			return pages;
		}

		static void Threshold(Bitmap page)
		{
			BitmapData data = page.LockBits(new Rectangle(Point.Empty, page.Size), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
			var px = new byte[data.Stride * page.Height];
			Marshal.Copy(data.Scan0, px, 0, px.Length);
			for (int y = 0; y < page.Height; y++)
				for (int i = y * data.Stride; i < y * data.Stride + page.Width * 3; i += 3)
					px[i] = px[i + 1] = px[i + 2] = (byte)(px[i] + px[i + 1] + px[i + 2] < 384 ? 0 : 255);
			Marshal.Copy(px, 0, data.Scan0, px.Length);
			page.UnlockBits(data);
		}

		// ghostscript writes one G4 fax TIFF per page.
		static List<byte[]> FromDocument(string type, byte[] contents, int dpiY) => Pdf.InFolder(dir =>
		{
			string input = Path.Combine(dir, "in" + type);
			File.WriteAllBytes(input, contents);
			var gs = Process.Start(new ProcessStartInfo("gs", "-q -dSAFER -dBATCH -dNOPAUSE -sDEVICE=tiffg4 -r204x" + dpiY
				+ (type == ".eps" ? " -dEPSCrop" : "") + " -sOutputFile=\"" + Path.Combine(dir, "page%04d.tif") + "\" \"" + input + "\"")
				{ UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
			string error = gs.StandardError.ReadToEnd() + gs.StandardOutput.ReadToEnd();
			gs.WaitForExit();
			List<string> files = Directory.GetFiles(dir, "page*.tif").OrderBy(p => p).ToList();
			if (gs.ExitCode != 0 || files.Count == 0)
				throw new Fail("The " + type + " file could not be converted: " + error.Trim());
			return files.Select(File.ReadAllBytes).ToList();
		});
	}
}
