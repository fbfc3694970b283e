/*
 * Tests of listing, counting, state, download, workflow and bulk-load calls, each run against the
 * shared fax API fixture. The constructor cuts the service's base address out of the fixture's
 * template and points the static templates of four interfaces at the fixture, so every call below
 * reaches the same service. Tests that need a fax with a known file send one first through
 * SendOnLine, then find it again through the listing and download calls. The culture test changes
 * the thread's culture and restores it in a finally block, so later tests on the same thread keep
 * the original culture.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Fax;
using SELVILOR.SDK.Mgt;
using SELVILOR.SDK.Mgt.Helpers;
using SELVILOR.SDK.Mgt.Internal;
using SELVILOR.SDK.Models;
using Tests.Support;
using Xunit;

namespace Tests.Sdk
{
	/// <summary>
	/// FaxManagementInterface, WorkflowInterface and BulkLoader against the stand-in: the faxes sent here and the received
	/// faxes, categories, workflows and cover pages seeded in stubs/FaxApi/data.json.
	/// </summary>
	[Collection("FaxApi")]
	public class FaxManagementTests
	{
		/// <summary>
		/// The login used by most calls; the other login, used inline, lacks rights on Line and
		/// administers nothing.
		/// </summary>
		const string U = "alice", P = "alice-pass";
		static readonly Guid Line = new Guid("b1000000-0000-4000-8000-000000000001"), F2E = new Guid("b1000000-0000-4000-8000-000000000002");
		/// <summary>
		/// Received faxes in the service's seed data; In3 is only touched by the application-state
		/// test.
		/// </summary>
		static readonly Guid In1 = new Guid("91000000-0000-4000-8000-000000000001"), In2 = new Guid("91000000-0000-4000-8000-000000000002"),
			In3 = new Guid("91000000-0000-4000-8000-000000000003");
		/// <summary>
		/// The window passed as the from/to arguments of the dated queries and counts.
		/// </summary>
		static readonly DateTime From = new DateTime(2025, 1, 1), To = new DateTime(2025, 12, 31);

		/// <summary>
		/// Scheme and authority of the service, used to build download addresses and the raw
		/// interface's template.
		/// </summary>
		readonly string host;

		public FaxManagementTests(FaxApiFixture api)
		{
			// Keeps everything before "/REST/", so a template "X/REST/{0}/json" gives "X"; without
			// "/REST/" IndexOf gives -1 and Substring throws ArgumentOutOfRangeException.
			host = api.RestUrlTemplate.Substring(0, api.RestUrlTemplate.IndexOf("/REST/"));
			// The templates are static, so each test instance sets them again before any call; the
			// chained assignment gives all four the same value.
			FaxManagementInterface.RestUrlTemplate = WorkflowInterface.RestUrlTemplate = ProfileInterface.RestUrlTemplate
				= SecurityInterface.RestUrlTemplate = api.RestUrlTemplate;
		}

		/// <summary>
		/// The interface calls take IFaxId lists, so each Guid is wrapped in a FaxDesc with only Id
		/// set; the order of the arguments is kept.
		/// </summary>
		static List<IFaxId> Ids(params Guid[] ids) => ids.Select(id => (IFaxId)new FaxDesc { Id = id }).ToList();

		/// <summary>Sends a one-page fax on the line through FaxInterface.SendFax and answers its id.</summary>
		static Guid SendOnLine()
		{
			// A new Guid as the file name keeps parallel sends from writing to the same temp file.
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
			// A blank 80×80 bitmap saved as PNG is the fax's only document.
			using (var bmp = new Bitmap(80, 80))
				bmp.Save(file, ImageFormat.Png);
			// One recipient and one file; Result of the returned ApiResult carries the new fax's
			// id as a string.
			var sent = FaxInterface.SendFax(U, P, Line, new List<string> { "+15550100400" }, new List<string> { file }, "", "", null, "Fine", "mgt", "", "", "", "", new List<string> { "Eve" });
			File.Delete(file);
			// On failure the service's ErrorString becomes the assertion message.
			Assert.True(sent.Success, sent.ErrorString);
			return Guid.Parse(sent.Result);
		}

		[Fact]
		public void Faxes_ByStatus_CountsAndProducts()
		{
			// Sent first so the newest-with-file query below has a known answer.
			Guid sent = SendOnLine();
			// The line's faxes received in 2025, newest first; then only those with a file (the bool form).
			var received = FaxManagementInterface.GetFaxesByStatus(U, P, Line, ApplicationName.Printer, ApplicationState.None, Direction.Inbound, From, To, onlyFaxesWithAvailableFile: false).Result;
			// Newest first puts In2 before In1; their page counts are 1 and 2 in that order.
			Assert.Equal(new[] { In2, In1 }, received.Select(f => f.Id));
			Assert.Equal(new[] { 1, 2 }, received.Select(f => f.PageCount));
			// Only In1 remains when a file is required, so In2 is the received fax without a file.
			Assert.Equal(new[] { In1 }, FaxManagementInterface.GetFaxesByStatus(U, P, Line, ApplicationName.Printer, ApplicationState.None, Direction.Inbound, From, To, onlyFaxesWithAvailableFile: true).Result.Select(f => f.Id));
			// The AdditionalFaxInfo form: the newest fax with a file in either direction is the one just sent.
			FaxDesc newest = FaxManagementInterface.GetFaxesByStatus(U, P, Line, ApplicationName.Printer, ApplicationState.None, Direction.NotSet, count: 1, includedFilter: AdditionalFaxInfo.IncludeOnlyFaxesWithAvailableFile).Result.Single();
			Assert.Equal(sent, newest.Id);
			Assert.Equal(Direction.Outbound, newest.Direction);
			Assert.Equal("+15550100400", newest.FaxNumber);

			// With a null product filter the count covers every product: the two inbound faxes on
			// Line plus the one on F2E gives 3.
			Assert.Equal(3, FaxManagementInterface.GetFaxStateCount(U, P, ApplicationName.Printer, ApplicationState.None, Direction.Inbound, null, From, To).Result);
			Assert.Equal(1, FaxManagementInterface.GetFaxStateCount(U, P, ApplicationName.Printer, ApplicationState.None, Direction.Inbound, F2E, From, To).Result);
			// Both products have inbound faxes in the window; the trailing true narrows the list
			// to the line's product alone.
			Assert.Equal(new[] { "Fax Line", "Fax to Email" }, FaxManagementInterface.GetProductsByStatus(U, P, ApplicationName.Printer, ApplicationState.None, Direction.Inbound, From, To).Result.Select(p => p.Name));
			Assert.Equal(new[] { "Fax Line" }, FaxManagementInterface.GetProductsByStatus(U, P, ApplicationName.Printer, ApplicationState.None, Direction.Inbound, From, To, true).Result.Select(p => p.Name));
			// The raw count posts the same dates under a day-first culture.
			InternalFaxInterfaceRaw.RestUrlTemplate = host + "/REST/{0}/json";
			// The culture is saved so the finally block can restore it for whatever runs next on
			// this thread.
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			// en-GB writes dates day first; expecting the same 3 as the typed count means the raw
			// call must send the dates in a form the service reads the same way under any culture.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
			// The raw call takes application name and state as strings; ProcessResults<int> turns
			// its response into an ApiResult<int>.
			try { Assert.Equal(3, InternalFaxInterfaceRaw.GetFaxStateCount(U, P, "Printer", "None", Direction.Inbound, null, From, To, false).ProcessResults<int>().Result); }
			finally { Thread.CurrentThread.CurrentCulture = culture; }
		}

		[Fact]
		public void Faxes_DescriptionsAndCategories()
		{
			Guid sent = SendOnLine();
			// In2 has no file and is dropped; the others come back in the order they were asked
			// for.
			var withFile = FaxManagementInterface.GetFaxDescriptionsWithAdditionalInfo(U, P, Line, Ids(sent, In1, In2), AdditionalFaxInfo.IncludeOnlyFaxesWithAvailableFile).Result.Cast<FaxDesc>();
			Assert.Equal(new[] { sent, In1 }, withFile.Select(d => d.Id));
			Assert.Equal(new[] { 1, 2 }, withFile.Select(d => d.PageCount));
			// The Inbound filter drops the sent fax, leaving the two received ones.
			Assert.Equal(new[] { In1, In2 }, FaxManagementInterface.GetFaxDescriptionsWithAdditionalInfo(U, P, Line, Ids(sent, In1, In2), direction: Direction.Inbound).Result.Select(d => d.Id));
			var categories = FaxManagementInterface.GetFaxTransCategoriesByFaxTransJobId(U, P, Ids(sent, In2)).Result;
			Assert.Equal(new[] { "Invoice", "Purchase Order" }, categories.Select(c => c.Name));
		}

		[Fact]
		public void Faxes_OfAProductWithoutRight_AreRefused()
		{
			// The second login has no right on Line, so the call fails with a null Result rather
			// than an empty list.
			var refused = FaxManagementInterface.GetFaxesByStatus("bob", "bob-pass", Line, ApplicationName.Printer, ApplicationState.None, Direction.NotSet, onlyFaxesWithAvailableFile: false);
			Assert.False(refused.Success);
			Assert.Null(refused.Result);
			Assert.Contains("no right", refused.ErrorString);
		}

		[Fact]
		public void ApplicationState_SetThenGet()
		{
			// Application states are kept per application, so setting MobileApp leaves Printer at
			// None.
			Assert.True(FaxManagementInterface.SetFaxApplicationState(U, P, In3, ApplicationName.MobileApp, ApplicationState.Read).Result);
			Assert.Equal(ApplicationState.Read, FaxManagementInterface.GetFaxApplicationState(U, P, In3, ApplicationName.MobileApp).Result);
			Assert.Equal(ApplicationState.None, FaxManagementInterface.GetFaxApplicationState(U, P, In3, ApplicationName.Printer).Result);
			// With no dates and Direction.NotSet the count spans all faxes; 1 means In3 is the
			// only fax Read for MobileApp.
			Assert.Equal(1, FaxManagementInterface.GetFaxStateCount(U, P, ApplicationName.MobileApp, ApplicationState.Read, Direction.NotSet).Result);
		}

		[Fact]
		public void DownloadsAndWorkflow()
		{
			Guid sent = SendOnLine();
			// Both faxes have files, so each gets a URL.
			var urls = WorkflowInterface.GetFaxDownloadUrls(U, P, Line, Ids(In1, sent)).Result.Cast<FaxDesc>();
			// For a token request the token comes back in the Url field and is appended to the
			// host's /Download/ path below.
			string token = WorkflowInterface.GetFaxDownloadTokens(U, P, Line, Ids(sent), FileFormat.Tiff).Result.Cast<FaxDesc>().Single().Url;
			// A single WebClient serves every download and is disposed at the end of the block.
			using (var web = new WebClient())
			{
				// Each URL, on the stand-in's address, serves the fax's file as a PDF; the token names the sent fax's file as a fax TIFF.
				Assert.All(urls, u =>
				{
					Assert.StartsWith(host + "/Download/", u.Url);
					// The first four bytes of a PDF file are "%PDF".
					Assert.Equal("%PDF", Encoding.ASCII.GetString(web.DownloadData(u.Url), 0, 4));
				});
				// Bitmap decodes the TIFF from memory so its resolution can be read.
				using (var tiff = new Bitmap(new MemoryStream(web.DownloadData(host + "/Download/" + token))))
					Assert.Equal(new[] { 204, 196 }, new[] { (int)tiff.HorizontalResolution, (int)tiff.VerticalResolution });
				// WebClient throws WebException on an error status; its Response carries the 404.
				var unknown = Assert.Throws<WebException>(() => web.DownloadData(host + "/Download/" + Guid.NewGuid().ToString("N")));
				Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)unknown.Response).StatusCode);
			}
			// A fax without a file has nothing to download: an empty list and the service's error.
			var none = WorkflowInterface.GetFaxDownloadUrls(U, P, Line, Ids(In2));
			Assert.False(none.Success);
			Assert.Empty(none.Result);
			Assert.StartsWith("No file", none.ErrorString);

			// The second login sees only the workflow of its own product.
			Assert.Equal(new[] { "Forward received faxes by email" }, WorkflowInterface.GetProductWorkflow("bob", "bob-pass").Result.Select(w => w.WorkFlowDesc));
			// Reporting the error changes In2's workflow state to name the reporter.
			Assert.True(WorkflowInterface.SendFaxClassificationError(U, P, new FaxDesc { Id = In2 }, "alice@example.test").Result);
			// States come back in the order of the ids asked for: In1, In2, then the fax just
			// sent.
			var states = WorkflowInterface.GetWorkflowState(U, P, Ids(In1, In2, sent)).Result;
			Assert.Equal(new[] { "Received", "Classification error reported by alice@example.test", "Queued" }, states.Select(s => s.WorkFlowState));
			Assert.Equal("Classify received faxes", states[0].WorkFlowDesc);
		}

		[Fact]
		public void BulkLoad_SyncWithAcls_AsyncWithout()
		{
			// AllWithAcls loads products, logins with their ACLs, and cover pages in one blocking
			// call.
			BulkLoader sync = BulkLoader.Start_Sync(U, P, LoadOptions.AllWithAcls);
			Assert.True(sync.LoadSuccess, sync.LoadErr);
			// The loader's products match GetProductList in content and in order.
			Assert.Equal(FaxInterface.GetProductList(U, P).Result.Select(p => p.Id), sync.Data.Products.Select(p => p.Id));
			Assert.Equal(new[] { "alice", "bob" }, sync.Data.Logins.Select(l => l.UserName));
			// The first login's ACL ids match those GetLoginInfo returns for the same user.
			Assert.Equal(FaxInterface.GetLoginInfo(U, P).Result.AclList.Select(a => a.Id), sync.Data.Logins[0].AclList.Select(a => a.Id));
			Assert.Equal(new[] { "Plain" }, sync.Data.CoverPages.Select(c => c.Name));

			// Set by the completion callback so the test can wait for the background load.
			var done = new ManualResetEventSlim();
			// Only logins are asked for, and SuppressAcls leaves out their ACLs; the callback
			// receives the loader.
			BulkLoader async = BulkLoader.Start_Async("bob", "bob-pass", LoadOptions.LoadLogins | LoadOptions.SuppressAcls, l => done.Set());
			// No other load starts while one runs.
			Assert.Null(BulkLoader.Start_Sync(U, P));
			// Waits at most 30 seconds; false if the callback never runs.
			Assert.True(done.Wait(30000));
			Assert.True(async.LoadSuccess, async.LoadErr);
			// Both logins come back with a null AclList because of SuppressAcls.
			Assert.Equal(2, async.Data.Logins.Count(l => l.AclList == null));
			// Parts not asked for are empty lists, not null.
			Assert.Empty(async.Data.Products);
			Assert.Empty(async.Data.CoverPages);
		}

		[Fact]
		public void BulkLoad_WrongPassword_FailsEachStage()
		{
			// A wrong password still lets the load finish, with LoadComplete true and LoadSuccess
			// false.
			BulkLoader failed = BulkLoader.Start_Sync(U, "wrong");
			Assert.True(failed.LoadComplete);
			Assert.False(failed.LoadSuccess);
			// The error joins the service's message with the stage that failed; the cover-page
			// stage is the one named.
			Assert.Equal("Wrong password. During Load Cover Pages.", failed.LoadErr);
			// Products stays an empty list after the failure.
			Assert.Empty(failed.Data.Products);
		}
	}
}
