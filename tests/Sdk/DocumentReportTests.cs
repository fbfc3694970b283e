/*
 * Checks DocumentInterface's PDF conversion, combining and splitting, and ReportInterface's CSV
 * reports, dashboards and catalogue PDFs, against the fixture's service. Inputs are small
 * PostScript files made by Ps. Started asserts that a job started and returns its id. Done then
 * polls the matching Check call until the job leaves InProgress. Output PDFs are examined through
 * Ghostscript: Gs runs the gs command, Pages counts pages and Text extracts the words, so gs must
 * be on the PATH. Reports are read as UTF-8 CSV text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using SELVILOR.SDK.Fax;
using SELVILOR.SDK.Mgt;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Models.Internal;
using Tests.Support;
using Xunit;

namespace Tests.Sdk
{
	/// <summary>DocumentInterface's PDF work and ReportInterface's reports and dashboards against the stand-in (data.json).</summary>
	[Collection("FaxApi")]
	public class DocumentReportTests
	{
		const string U = "alice", P = "alice-pass", Key = "alice-api-key-0001";
		static readonly Guid Line = new Guid("b1000000-0000-4000-8000-000000000001"), F2E = new Guid("b1000000-0000-4000-8000-000000000002"),
			Account = new Guid("a1000000-0000-4000-8000-000000000001"), Reseller = new Guid("5e000000-0000-4000-8000-000000000001"),
			Sub = new Guid("5e000000-0000-4000-8000-000000000002"), ClientCo = new Guid("a6000000-0000-4000-8000-000000000001");
		/// <summary>
		/// The report period runs from March to April; April 1 is passed as the end with March 1 as
		/// the start.
		/// </summary>
		static readonly DateTime March = new DateTime(2025, 3, 1), April = new DateTime(2025, 4, 1);

		public DocumentReportTests(FaxApiFixture api)
		{
			// Each of the four interfaces keeps its own static URL template, and all are pointed
			// at the fixture's server.
			DocumentInterface.RestUrlTemplate = ReportInterface.RestUrlTemplate = SecurityInterface.RestUrlTemplate = ResellerInterface.RestUrlTemplate = api.RestUrlTemplate;
		}

		/// <summary>A PostScript file of pages with the text "name pN".</summary>
		static byte[] Ps(string name, int pages) => Encoding.ASCII.GetBytes("%!PS\n/Helvetica findfont 20 scalefont setfont\n"
			+ string.Concat(Enumerable.Range(1, pages).Select(p => "72 700 moveto (" + name + " p" + p + ") show showpage\n")));

		/// <summary>
		/// Writes the PDF to a temp file and runs gs with the word FILE in args replaced by that
		/// file's path, then returns what gs printed. -dNOSAFER lets the PostScript given by Pages
		/// open the file by name.
		/// </summary>
		static string Gs(byte[] pdf, string args)
		{
			string file = Path.GetTempFileName();
			File.WriteAllBytes(file, pdf);
			var gs = Process.Start(new ProcessStartInfo("gs", "-q -dNOSAFER -dBATCH -dNOPAUSE " + args.Replace("FILE", file)) { UseShellExecute = false, RedirectStandardOutput = true });
			// Standard output is read to the end before WaitForExit, so a large output cannot fill
			// the pipe and stall gs.
			string output = gs.StandardOutput.ReadToEnd();
			gs.WaitForExit();
			File.Delete(file);
			return output;
		}

		/// <summary>
		/// The PostScript opens the file with runpdfbegin and prints pdfpagecount; the trimmed
		/// output is parsed as the count.
		/// </summary>
		static int Pages(byte[] pdf) => int.Parse(Gs(pdf, "-dNODISPLAY -c \"(FILE) (r) file runpdfbegin pdfpagecount = quit\"").Trim());

		/// <summary>The text of the PDF's pages, in order, one word group a line.</summary>
		static string Text(byte[] pdf) => string.Join(" ", Gs(pdf, "-sDEVICE=txtwrite -sOutputFile=- FILE").Split('\n').Select(l => l.Trim()).Where(l => l != ""));

		static string Csv(FileDetail file) => Encoding.UTF8.GetString(file.FileContents);

		/// <summary>Polls the work until it is no longer in progress.</summary>
		static DocumentOperationResult Done(Func<ApiResult<DocumentOperationResult>> check)
		{
			// Checks every 100 ms, and each check must succeed. After 60 seconds the last result
			// is returned even while it is InProgress, so the caller's Status assert fails rather
			// than the test hanging.
			for (var watch = Stopwatch.StartNew(); ; Thread.Sleep(100))
			{
				ApiResult<DocumentOperationResult> result = check();
				Assert.True(result.Success, result.ErrorString);
				if (result.Result.Status != DocumentOperationStatus.InProgress || watch.Elapsed.TotalSeconds > 60)
					return result.Result;
			}
		}

		/// <summary>
		/// Every start is expected on server 1. The Check overloads that take a server are given
		/// ServerUsed back from the start result.
		/// </summary>
		static Guid Started(ApiResult<DocumentOperationStartResult> start)
		{
			Assert.True(start.Success, start.ErrorString);
			Assert.Equal(1, start.Result.ServerUsed);
			return start.Result.Id;
		}

		[Fact]
		public void ConvertToPdf_EachForm()
		{
			byte[] ps = Ps("doc", 3), png;
			using (var bmp = new Bitmap(60, 40))
			using (var ms = new MemoryStream())
			{
				bmp.Save(ms, ImageFormat.Png);
				png = ms.ToArray();
			}
			var picture = new FileItem { Filename = "pic.png", FileContents = png };
			// The four variants are password or API key, each with bytes and a name or with a
			// FileItem; the FileItem forms pass the server to Check. doc.ps should come back as a
			// 3-page doc.pdf, and pic.png as a 1-page pic.pdf.
			var works = new Func<DocumentOperationResult>[]
			{
				() => { Guid id = Started(DocumentInterface.StartConvertToPdf(U, P, ps, "doc.ps")); return Done(() => DocumentInterface.CheckConvertToPdf(U, P, id)); },
				() => { var s = DocumentInterface.StartConvertToPdf(U, P, picture); return Done(() => DocumentInterface.CheckConvertToPdf(U, P, Started(s), s.Result.ServerUsed)); },
				() => { Guid id = Started(DocumentInterface.StartConvertToPdf(Key, ps, "doc.ps")); return Done(() => DocumentInterface.CheckConvertToPdf(Key, id)); },
				() => { var s = DocumentInterface.StartConvertToPdf(Key, picture); return Done(() => DocumentInterface.CheckConvertToPdf(Key, Started(s), s.Result.ServerUsed)); },
			};
			// Zip pairs each work with its expected name and page count by position.
			foreach (var (work, name, pages) in works.Zip(new[] { ("doc.pdf", 3), ("pic.pdf", 1), ("doc.pdf", 3), ("pic.pdf", 1) }, (w, e) => (w, e.Item1, e.Item2)))
			{
				DocumentOperationResult done = work();
				Assert.Equal(DocumentOperationStatus.Success, done.Status);
				Assert.Equal(name, done.Result.Single().Filename);
				Assert.Equal(pages, Pages(done.Result.Single().FileContents));
			}
		}

		[Fact]
		public void CombineToPdf_PagesOfAllInputsInOrder()
		{
			// Inputs of 2, 1 and 2 pages give 5 pages in list order, which the extracted text
			// shows page by page.
			Guid id = Started(DocumentInterface.StartCombineToPdf(U, P, new List<byte[]> { Ps("one", 2), Ps("two", 1), Ps("three", 2) }, new List<string> { "1.ps", "2.ps", "3.ps" }));
			DocumentOperationResult done = Done(() => DocumentInterface.CheckCombineToPdf(U, P, id));
			byte[] pdf = done.Result.Single().FileContents;
			Assert.Equal(5, Pages(pdf));
			Assert.Equal("one p1 one p2 two p1 three p1 three p2", Text(pdf));
		}

		[Fact]
		public void SplitPdf_ByPageRanges_AndRefusals()
		{
			Guid whole = Started(DocumentInterface.StartConvertToPdf(U, P, Ps("s", 5), "five.ps"));
			byte[] pdf = Done(() => DocumentInterface.CheckConvertToPdf(U, P, whole)).Result.Single().FileContents;
			// The ranges include both ends, so pages 1-2 and 4-5 of five leave page 3 out. Each
			// part is named after the input with its range added.
			var ranges = new List<PdfSplitArgs> { new PdfSplitArgs { StartPage = 1, EndPage = 2 }, new PdfSplitArgs { StartPage = 4, EndPage = 5 } };
			var start = DocumentInterface.StartSplitPdf(Key, pdf, "five.pdf", ranges);
			List<FileItem> parts = Done(() => DocumentInterface.CheckSplitPdf(Key, Started(start), start.Result.ServerUsed)).Result;
			Assert.Equal(new[] { "five_1-2.pdf", "five_4-5.pdf" }, parts.Select(f => f.Filename));
			Assert.Equal(new[] { "s p1 s p2", "s p4 s p5" }, parts.Select(f => Text(f.FileContents)));
			// A range past the last page fails the work; the work id is unknown to another kind of check, another login, another server.
			Guid beyond = Started(DocumentInterface.StartSplitPdf(U, P, pdf, "five.pdf", new List<PdfSplitArgs> { new PdfSplitArgs { StartPage = 3, EndPage = 6 } }));
			// The start succeeds; the range 3-6 fails only inside the work, as a Failed status
			// with a message naming the 5 pages.
			DocumentOperationResult failed = Done(() => DocumentInterface.CheckSplitPdf(U, P, beyond));
			Assert.Equal(DocumentOperationStatus.Failed, failed.Status);
			Assert.Contains("not within the document's 5", failed.ErrorMessage);
			Assert.Contains("Unknown work", DocumentInterface.CheckConvertToPdf(U, P, beyond).ErrorString);
			Assert.Contains("Unknown work", DocumentInterface.CheckSplitPdf("bob", "bob-pass", beyond).ErrorString);
			Assert.Contains("not server 7", DocumentInterface.CheckSplitPdf(U, P, beyond, 7).ErrorString);
		}

		[Fact]
		public void Reports_FromTheFaxesAndLoginsForThePeriodAndScope()
		{
			// The line's faxes received in March 2025: two, one of them without a file to forward (the exception).
			var detail = ReportInterface.GetF2EPeriodicDetailReport(U, P, Line, March, April);
			Assert.True(detail.Success, detail.ErrorString);
			// The CSV is split on CRLF with empty entries dropped, so a trailing line break adds
			// no line to the count of 3.
			Assert.Equal(3, Csv(detail.Result.Single()).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Length);
			string exceptions = Csv(ReportInterface.GetF2EPeriodicExceptionReport(U, P, Line, March, April).Result.Single());
			// Only the fax without a file to forward appears in the exception report.
			Assert.Contains("91000000-0000-4000-8000-000000000002", exceptions);
			Assert.DoesNotContain("91000000-0000-4000-8000-000000000001", exceptions);
			// The logins with their multi-factor methods, such as one added now.
			Assert.True(SecurityInterface.CreateMFA("bob", "bob-pass", MfaPolicyConfigType.TOTP, new BaseDeliveryDestination { DeliveryType = DeliveryMethodType.AuthApp_Default }).Success);
			// Every field is quoted. The method bob has just added is listed with its type, its
			// delivery and (not verified).
			Assert.Contains("\"bob\",\"Bob Baker\",\"bob@example.test\",\"TOTP AuthApp_Default (not verified)\"", Csv(ReportInterface.GetF2EUserMfaReport(U, P).Result.Single()));
			Assert.Contains("\"alice\"", Csv(ReportInterface.GetF2EUserMfaReport(U, P, Account).Result.Single()));
			Assert.Contains("Unknown account", ReportInterface.GetF2EUserMfaReport(U, P, Guid.NewGuid()).ErrorString);

			// A default request has its end after its start. Run as built, with no product given,
			// it fails with Unknown product.
			ReportRequest request = ReportHelper.GetReportRequest(HeReportType.ProdPeriodic_FaxForward_Default_FTDetail_);
			Assert.True(DateTime.Parse(request.Parameters[ReportHelper.PARAMETER_END_UTC]) > DateTime.Parse(request.Parameters[ReportHelper.PARAMETER_START_UTC]));
			Assert.Contains("Unknown product", request.RunReport(U, P).ErrorString);
			request.Parameters[ReportHelper.PARAMETER_PRODUCT_ID] = F2E.ToString();
			request.Parameters[ReportHelper.PARAMETER_START_UTC] = "2025-03-01T00:00:00";
			request.Parameters[ReportHelper.PARAMETER_END_UTC] = "2025-03-31T00:00:00";
			// With the F2E product and March set, the report is fetched by type and parameters.
			// Its file name is the type without the trailing underscore, plus .csv.
			var report = ReportInterface.GetReport(U, P, request.ReportType, request.Parameters);
			Assert.True(report.Success, report.ErrorString);
			Assert.Equal("ProdPeriodic_FaxForward_Default_FTDetail.csv", report.Result.Single().Filename);
			Assert.Contains("91000000-0000-4000-8000-000000000003", Csv(report.Result.Single()));
		}

		[Fact]
		public void Dashboards_CountTheMonthsPages_AndCataloguePdfs()
		{
			// The dashboard counts are read before sending, so faxes from other tests don't
			// matter.
			AccountSummary before = ReportInterface.GetAccountDashboard(U, P, Account).Result;
			int resellerBefore = ReportInterface.GetResellerDashboard(U, P, Reseller).Result.Accounts.Single().CurrentMonthOutPages;
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ps");
			File.WriteAllBytes(file, Ps("fax", 2));
			// A two-page fax adds 2 outbound pages to the account's month, to its F2E product and
			// to the reseller's one account row.
			Assert.True(FaxInterface.SendFax(U, P, F2E, new List<string> { "+15550100400" }, new List<string> { file }, "", "", null, "Fine", "dash", "", "", "", "", new List<string> { "Eve" }).Success);
			File.Delete(file);

			AccountSummary after = ReportInterface.GetAccountDashboard(U, P, Account).Result;
			Assert.Equal(before.CurrentMonthOutPages + 2, after.CurrentMonthOutPages);
			Assert.Equal(before.Products.Single(p => p.ProductId == F2E).CurrentMonthOutPages + 2, after.Products.Single(p => p.ProductId == F2E).CurrentMonthOutPages);
			Assert.Equal(9.95m, after.LastBillingAmount);
			ResellerSummary reseller = ReportInterface.GetResellerDashboard(U, P, Reseller).Result;
			Assert.Equal(resellerBefore + 2, reseller.Accounts.Single().CurrentMonthOutPages);
			// The reseller has a single account, so its month's pages equal that account's.
			Assert.Equal(after.CurrentMonthPages, reseller.CurrentMonthPages);
			// An account id is refused where a reseller id is expected.
			Assert.False(ReportInterface.GetResellerDashboard(U, P, Account).Success);

			FileDetail catalogue = ReportInterface.GetResellerPlanCataloguePdf(U, P, Reseller, false).Result;
			Assert.Equal(1, Pages(catalogue.FileContents));
			Assert.Contains("Fax 500", Text(catalogue.FileContents));
			// A name filter that matches no plan gives an error naming the filter.
			Assert.Contains("No plan of the catalogue matches: Other", ReportInterface.GetResellerPlanCataloguePdf(U, P, Reseller, false, "Other").ErrorString);
			Assert.Equal(1, Pages(ReportInterface.GetResellerTokenMatrixPdf(U, P, Reseller).Result.FileContents));
			// The combined PDF is the catalogue page followed by the token matrix page, in that
			// order, as the regex over the text shows.
			byte[] both = ReportInterface.GetResellerPlanCatalogueWithTokenMatrixPdf(U, P, Reseller).Result.FileContents;
			Assert.Equal(2, Pages(both));
			Assert.Matches("Fax 500.*Token matrix.*Starter", Text(both));
		}

		// Reseller reports are those of a reseller the login administers (alice: the top one and its sub-reseller; bob: none), and
		// they show the contract expirations saved through ResellerInterface.
		[Fact]
		public void ResellerReports_FollowTheLoginAndTheSavedContracts()
		{
			// Contract dates are saved for the top reseller's account and for the sub-reseller's
			// client. They are then read back through a report, the account dashboard and the
			// sub-reseller's dashboard.
			Assert.True(ResellerInterface.UpdatePlanContractExpiration(U, P, Reseller, Account, new DateTime(2027, 3, 31)).Success);
			Assert.True(ResellerInterface.UpdatePlanContractExpiration(U, P, Sub, ClientCo, new DateTime(2027, 4, 30)).Success);
			ReportRequest request = ReportHelper.GetReportRequest(HeReportType.ResellerPeriodic_FaxForward_Default_ContractExpirationReport_);
			request.Parameters[ReportHelper.PARAMETER_RESELLER_ID] = Sub.ToString();
			// The middle quoted field may hold anything; the date is written as yyyy-MM-dd.
			Assert.Matches("\"Client Co\",\"[^\"]*\",\"2027-04-30\"", Csv(request.RunReport(U, P).Result.Single()));
			Assert.Equal(new DateTime(2027, 3, 31), ReportInterface.GetAccountDashboard(U, P, Account).Result.ContractExpiration);
			Assert.Contains(ReportInterface.GetResellerDashboard(U, P, Sub).Result.Accounts, a => a.Name == "Client Co" && a.FaxLineCount > 0);
			// bob administers no reseller, so both the dashboard and the report are refused for
			// him.
			Assert.Contains("no administrator", ReportInterface.GetResellerDashboard("bob", "bob-pass", Reseller).ErrorString);
			Assert.Contains("no administrator", request.RunReport("bob", "bob-pass").ErrorString);
		}
	}
}
