// Stand-in for the fax service's document methods (Document_*) that SELVILOR.SDK.Mgt.Internal.DocumentInterfaceRaw calls.
// A Start method records the work (its kind, login and files), starts it in the background and answers its id, with the
// SERVER_USED cookie naming this server; the matching Check method answers the work's state and, once done, its files.
// The PDF work is ghostscript's pdfwrite: files (images, PS/EPS, PDF) to PDF, PDFs combined in order, a PDF split by pages.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Models.Internal;

namespace FaxApi
{
	partial class State
	{
		public readonly Dictionary<Guid, DocumentWork> Works = new Dictionary<Guid, DocumentWork>();
	}

	/// <summary>Work a Document_Start* method began: its kind (the method's name after Start), its login and its task.</summary>
	class DocumentWork
	{
		public string Kind;
		public Guid LoginId;
		public Task<List<FileItem>> Task;
	}

	partial class Service
	{
		/// <summary>This server's number, sent in the SERVER_USED cookie: a check routed to another server finds no work here.</summary>
		const string ServerNumber = "1";

		object Document_StartConvertToPdf(Request r) => StartWork(r, "ConvertToPdf", files =>
			files.Select(f => PdfItem(Path.GetFileNameWithoutExtension(f.Filename) + ".pdf", Pdf.FromFiles(new List<FilePart> { f }))).ToList());

		object Document_StartCombineToPdf(Request r) => StartWork(r, "CombineToPdf", files =>
			new List<FileItem> { PdfItem("combined.pdf", Pdf.FromFiles(files)) });

		object Document_StartSplitPdf(Request r)
		{
			List<PdfSplitArgs> ranges = r.List<PdfSplitArgs>("PdfSplitArgs");
			return StartWork(r, "SplitPdf", files =>
			{
				if (ranges.Count == 0)
					throw new Fail("No page range was given.");
				string name = Path.GetFileNameWithoutExtension(files[0].Filename);
				return Pdf.Split(files[0].Contents, ranges).Select((pdf, i) => PdfItem(name + "_" + ranges[i].StartPage + "-" + ranges[i].EndPage + ".pdf", pdf)).ToList();
			});
		}

		object Document_CheckConvertToPdf(Request r) => CheckWork(r, "ConvertToPdf");

		object Document_CheckCombineToPdf(Request r) => CheckWork(r, "CombineToPdf");

		object Document_CheckSplitPdf(Request r) => CheckWork(r, "SplitPdf");

		object StartWork(Request r, string kind, Func<List<FilePart>, List<FileItem>> work)
		{
			Login login = SignIn(r);
			List<FilePart> files = r.Files.Where(f => f.Name.StartsWith("Files")).ToList();
			if (files.Count == 0)
				throw new Fail("No file was sent.");
			Guid id = Guid.NewGuid();
			St.Works[id] = new DocumentWork { Kind = kind, LoginId = login.Info.Id, Task = Task.Run(() => work(files)) };
			r.Context.Response.SetCookie(new Cookie("SERVER_USED", ServerNumber, "/"));
			return id;
		}

		/// <summary>The work of the id posted as Ids0, of this kind and login: in progress, failed (with why) or done (with its files).</summary>
		object CheckWork(Request r, string kind)
		{
			Login login = SignIn(r);
			Cookie server = r.Context.Request.Cookies["SERVER_USED"];
			if (server != null && server.Value != ServerNumber)
				throw new Fail("This is server " + ServerNumber + ", not server " + server.Value + ".");
			if (!St.Works.TryGetValue(r.Guid("Ids0") ?? Guid.Empty, out DocumentWork w) || w.Kind != kind || w.LoginId != login.Info.Id)
				throw new Fail("Unknown work: " + r["Ids0"]);
			if (!w.Task.IsCompleted)
				return new DocumentOperationResult { Status = DocumentOperationStatus.InProgress };
			if (w.Task.IsFaulted)
				return new DocumentOperationResult { Status = DocumentOperationStatus.Failed, ErrorMessage = w.Task.Exception.InnerException.Message };
			return new DocumentOperationResult { Status = DocumentOperationStatus.Success, Result = w.Task.Result };
		}

		static FileItem PdfItem(string name, byte[] pdf) =>
			new FileItem { Filename = name, ContentType = "application/pdf", ContentLength = pdf.Length, FileContents = pdf };
	}

	/// <summary>PDF work done by ghostscript in a fresh folder of its own.</summary>
	static class Pdf
	{
		/// <summary>One PDF of the files' pages in order: PDF, PS and EPS as they are, each frame of an image a page of its size.</summary>
		public static byte[] FromFiles(List<FilePart> files) => InFolder(dir => Write(dir, "-dEPSCrop", files.Select((f, i) =>
		{
			string type = Path.GetExtension(f.Filename ?? "").ToLowerInvariant();
			bool document = type == ".pdf" || type == ".ps" || type == ".eps";
			string input = Path.Combine(dir, i + (document ? type : ".ps"));
			File.WriteAllBytes(input, document ? f.Contents : ImagePages(f));
			return input;
		}).ToList()));

		/// <summary>One PDF per range of pages (counted from 1); every range must lie within the document.</summary>
		public static List<byte[]> Split(byte[] pdf, List<PdfSplitArgs> ranges) => InFolder(dir =>
		{
			string input = Path.Combine(dir, "in.pdf");
			File.WriteAllBytes(input, pdf);
			int pages = int.Parse(Gs("-dNODISPLAY --permit-file-read=\"" + input + "\" -c \"(" + input + ") (r) file runpdfbegin pdfpagecount = quit\"").Trim().Split('\n').Last());
			if (pages == 0)
				throw new Fail("The file is not a PDF.");
			return ranges.Select(a => a.StartPage < 1 || a.StartPage > a.EndPage || a.EndPage > pages
				? throw new Fail("Pages " + a.StartPage + "-" + a.EndPage + " are not within the document's " + pages + ".")
				: Write(dir, "-dFirstPage=" + a.StartPage + " -dLastPage=" + a.EndPage, new List<string> { input })).ToList();
		});

		/// <summary>A plain PDF of the lines in Courier, 60 a page, each section from a new page.</summary>
		public static byte[] FromText(params List<string>[] sections) => InFolder(dir =>
		{
			var ps = new StringBuilder("%!PS\n/Courier findfont 10 scalefont setfont\n");
			foreach (List<string> lines in sections)
				for (int i = 0; i < Math.Max(lines.Count, 1); i += 60)
				{
					int y = 770;
					foreach (string line in lines.Skip(i).Take(60))
						ps.Append("40 ").Append(y -= 12).Append(" moveto (").Append(Regex.Replace(line, @"[()\\]", @"\$0")).Append(") show\n");
					ps.Append("showpage\n");
				}
			string input = Path.Combine(dir, "text.ps");
			File.WriteAllText(input, ps.ToString(), Encoding.GetEncoding("ISO-8859-1"));
			return Write(dir, "", new List<string> { input });
		});

		// Each frame as a JPEG image drawn over a page of its size at its resolution, in PostScript.
		static byte[] ImagePages(FilePart file)
		{
			Image image;
			try { image = Image.FromStream(new MemoryStream(file.Contents)); }
			catch (ArgumentException) { throw new Fail("Unsupported file: " + file.Filename); }
			var ps = new StringBuilder("%!PS\n");
			using (image)
				for (int f = 0; f < image.GetFrameCount(FrameDimension.Page); f++)
				{
					image.SelectActiveFrame(FrameDimension.Page, f);
					int w = image.Width, h = image.Height;
					var jpeg = new MemoryStream();
					using (var page = new Bitmap(w, h, PixelFormat.Format24bppRgb))
					{
						using (Graphics g = Graphics.FromImage(page))
						{
							g.Clear(Color.White);
							g.DrawImage(image, 0, 0, w, h);
						}
						page.Save(jpeg, ImageFormat.Jpeg);
					}
					ps.AppendFormat(CultureInfo.InvariantCulture, "<< /PageSize [{0} {1}] >> setpagedevice {0} {1} scale /DeviceRGB setcolorspace\n"
						+ "<< /ImageType 1 /Width {2} /Height {3} /BitsPerComponent 8 /Decode [0 1 0 1 0 1] /ImageMatrix [{2} 0 0 -{3} 0 {3}]"
						+ " /DataSource currentfile /ASCIIHexDecode filter /DCTDecode filter >> image\n",
						w * 72f / image.HorizontalResolution, h * 72f / image.VerticalResolution, w, h);
					ps.Append(BitConverter.ToString(jpeg.ToArray()).Replace("-", "")).Append(">\nshowpage\n");
				}
			return Encoding.ASCII.GetBytes(ps.ToString());
		}

		/// <summary>pdfwrite of the inputs, in order, to out.pdf in dir; answers its bytes.</summary>
		static byte[] Write(string dir, string options, List<string> inputs)
		{
			string output = Path.Combine(dir, "out.pdf");
			Gs("-dBATCH -dNOPAUSE -sDEVICE=pdfwrite " + options + " -sOutputFile=\"" + output + "\" \"" + string.Join("\" \"", inputs) + "\"");
			return File.ReadAllBytes(output);
		}

		static string Gs(string arguments)
		{
			var gs = Process.Start(new ProcessStartInfo("gs", "-q -dSAFER " + arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
			Task<string> error = gs.StandardError.ReadToEndAsync();
			string output = gs.StandardOutput.ReadToEnd();
			gs.WaitForExit();
			if (gs.ExitCode != 0)
				throw new Fail("ghostscript could not read the file: " + (error.Result + output).Trim());
			return output;
		}

		/// <summary>The work done in a fresh temp folder, deleted afterwards.</summary>
		public static T InFolder<T>(Func<string, T> work)
		{
			string dir = Path.Combine(Path.GetTempPath(), "FaxApi-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			try { return work(dir); }
			finally { Directory.Delete(dir, true); }
		}
	}
}
