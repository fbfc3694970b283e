// Stand-in for the fax service's document conversion: turns an uploaded file into fax TIFF pages.
// Images go through 003's ImageUtility (one page per frame); PDF, PS and EPS through ghostscript.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using SELVILOR.SDK.Common.Imaging;

namespace FaxApi
{
	static class FaxConverter
	{
		static readonly string[] Images = { ".bmp", ".gif", ".jpg", ".jpeg", ".png", ".tif", ".tiff" };
		static readonly string[] Documents = { ".pdf", ".ps", ".eps" };

		static FaxQuality Quality(string quality) => string.Equals(quality, "Fine", StringComparison.OrdinalIgnoreCase) ? FaxQuality.Fine : FaxQuality.Normal;

		/// <summary>The fax pages (TIFF files) of one document at 204 dpi across and 196 ("Fine") or 98 dpi down.</summary>
		public static List<byte[]> ToFaxPages(string filename, byte[] contents, string quality)
		{
			string type = Path.GetExtension(filename ?? "").ToLowerInvariant();
			if (Images.Contains(type))
				return FromImage(contents, Quality(quality));
			if (Documents.Contains(type))
				return FromDocument(type, contents, Quality(quality) == FaxQuality.Fine ? 196 : 98);
			throw new Fail("Unsupported file type: " + (type == "" ? filename : type));
		}

		// Each frame becomes a page as the printer makes them (003's ImageUtility): 1-bit G4 at 204 dpi by the fax lines, of the
		// image's size at its resolution.
		static List<byte[]> FromImage(byte[] contents, FaxQuality quality) => Pdf.InFolder(dir =>
		{
			string input = Path.Combine(dir, "in"), output = Path.Combine(dir, "page.tif");
			File.WriteAllBytes(input, contents);
			List<PageImage> pages;
			try { pages = ImageUtility.LoadImage(input); }
			catch (Exception e) when (e is ArgumentException || e is OutOfMemoryException) { throw new Fail("The image could not be read."); }
			return pages.Select(page =>
			{
				ImageUtility.SaveAsFaxTiff(page, output, quality, PaperSize.Auto);
				return File.ReadAllBytes(output);
			}).ToList();
		});

		/// <summary>The files' fax pages as one fax TIFF.</summary>
		public static byte[] ToFaxTiff(List<FilePart> files, string quality) => Pdf.InFolder(dir =>
		{
			string[] pages = files.SelectMany(f => ToFaxPages(f.Filename, f.Contents, quality)).Select((page, i) =>
			{
				string path = Path.Combine(dir, i + ".tif");
				File.WriteAllBytes(path, page);
				return path;
			}).ToArray();
			string output = Path.Combine(dir, "fax.tif");
			ImageUtility.SaveAsFaxTiff(ImageUtility.LoadImage(pages), output, Quality(quality), PaperSize.Auto);
			return File.ReadAllBytes(output);
		});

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
