// Stand-in for the fax service's fax-management and workflow methods that SELVILOR.SDK.Mgt.Internal.FaxManagementInterfaceRaw
// and WorkflowInterfaceRaw call (Fax_GetFaxesByStatus and the other Fax_* state methods, Workflow_*, and
// Profile_GetFaxTransCategoriesByFaxTransJobId). They work on the faxes recorded by Fax_SendFax (St.Faxes) and on the
// received faxes seeded in data.json (InboundFaxes), with their categories and the products' workflows seeded beside them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Models.Internal;

namespace FaxApi
{
	partial class State
	{
		public List<InboundFax> InboundFaxes { get; set; }
		public List<FaxCategory> FaxCategories { get; set; }
		public List<WorkflowInfo> Workflows { get; set; }
		/// <summary>The state an application gave a fax; None where it never set one.</summary>
		public readonly Dictionary<(Guid, ApplicationName), ApplicationState> AppStates = new Dictionary<(Guid, ApplicationName), ApplicationState>();
		/// <summary>Workflow states set by requests (a reported classification error); otherwise a fax's is its own State.</summary>
		public readonly Dictionary<Guid, string> WorkflowStates = new Dictionary<Guid, string>();
		/// <summary>The downloads given out by token (Workflow_GetFaxDownloadUrls and Tokens): the fax and the format of its file.</summary>
		public readonly Dictionary<string, (FaxJob Fax, string Format)> Downloads = new Dictionary<string, (FaxJob, string)>();
	}

	/// <summary>A received fax: the sender's number in Numbers, and the categories it was classified under.</summary>
	class InboundFax : FaxJob
	{
		public List<Guid> CategoryIds;
	}

	partial class Service
	{
		IEnumerable<FaxJob> AllFaxes => St.Faxes.Concat(St.InboundFaxes);

		/// <summary>The fax of that id on a product the login has a right to (and on the given product, if any).</summary>
		FaxJob FindFax(Login login, Guid id, Guid? productId = null) =>
			AllFaxes.FirstOrDefault(f => f.Id == id && login.HasRight(f.ProductId) && (productId ?? f.ProductId) == f.ProductId)
			?? throw new Fail("Unknown fax: " + id);

		static T Parse<T>(string name) => (T)Enum.Parse(typeof(T), name);

		static Dictionary<string, string> MethodParams(Request r) =>
			r.List<NameValueItem>("MethodParams").ToDictionary(p => p.Name, p => p.Value, StringComparer.OrdinalIgnoreCase);

		static Direction FaxDirection(Request r) => r["FaxDirection"] == null ? Direction.NotSet : Parse<Direction>(r["FaxDirection"]);

		static bool OnlyWithFile(Dictionary<string, string> p) => p.TryGetValue("OnlyShowAvailableFaxFile", out string v) && bool.Parse(v);

		static bool HasFile(FaxJob f) => f.Files != null && f.Files.Count > 0;

		static bool InDirection(FaxJob f, Direction d) => d == Direction.NotSet || f.Direction == d;

		ApplicationState AppState(Guid faxId, ApplicationName app) => St.AppStates.TryGetValue((faxId, app), out ApplicationState s) ? s : ApplicationState.None;

		static FaxDescItem Desc(FaxJob f) => new FaxDescItem
			{ Id = f.Id, ProductId = f.ProductId, Direction = f.Direction, FaxNumber = string.Join(", ", f.Numbers), PageCount = f.PageCount, CreatedUtc = f.CreatedUtc };

		/// <summary>
		/// The login's faxes that are in the posted application state, direction (NotSet: both) and date range (bounds that
		/// are not posted do not limit), only those with a file when OnlyShowAvailableFaxFile; newest first.
		/// </summary>
		IEnumerable<FaxJob> FaxesByStatus(Login login, Request r)
		{
			Dictionary<string, string> p = MethodParams(r);
			var app = Parse<ApplicationName>(p["ApplicationType"]);
			var state = Parse<ApplicationState>(p["ApplicationState"]);
			Direction direction = FaxDirection(r);
			DateTime? start = r["StartDate"] == null ? (DateTime?)null : DateTime.Parse(r["StartDate"]);
			DateTime? end = r["EndDate"] == null ? (DateTime?)null : DateTime.Parse(r["EndDate"]);
			return AllFaxes.Where(f => login.HasRight(f.ProductId) && AppState(f.Id, app) == state && InDirection(f, direction)
				&& !(f.CreatedUtc < start) && !(f.CreatedUtc > end) && (!OnlyWithFile(p) || HasFile(f))).OrderByDescending(f => f.CreatedUtc);
		}

		/// <summary>At most Count faxes of the posted product.</summary>
		object Fax_GetFaxesByStatus(Request r)
		{
			Guid productId = r.Guid("ProductId") ?? throw new Fail("No product was given.");
			return FaxesByStatus(SignIn(r), r).Where(f => f.ProductId == productId).Take(int.Parse(MethodParams(r)["Count"])).Select(Desc).ToList();
		}

		object Fax_GetFaxStateCount(Request r)
		{
			Guid? productId = r.Guid("ProductId");
			return FaxesByStatus(SignIn(r), r).Count(f => (productId ?? f.ProductId) == f.ProductId);
		}

		/// <summary>The products that have such faxes.</summary>
		object Fax_GetProductsByStatus(Request r)
		{
			List<FaxJob> faxes = FaxesByStatus(SignIn(r), r).ToList();
			return St.Products.Where(p => faxes.Any(f => f.ProductId == p.Id)).ToList();
		}

		/// <summary>The posted faxes of the product, less those of the other direction or (when asked) without a file.</summary>
		object Fax_GetFaxDescriptionsUsingIds(Request r)
		{
			Login login = SignIn(r);
			bool onlyWithFile = OnlyWithFile(MethodParams(r));
			return r.List<FaxIdItem>("FaxIds").Select(i => FindFax(login, i.Id, r.Guid("ProductId")))
				.Where(f => InDirection(f, FaxDirection(r)) && (!onlyWithFile || HasFile(f))).Select(Desc).ToList();
		}

		object Fax_GetFaxApplicationState(Request r)
		{
			FaxJob fax = FindFax(SignIn(r), Guid.Parse(r.List("Ids").Single()));
			return AppState(fax.Id, Parse<ApplicationName>(MethodParams(r)["ApplicationType"]));
		}

		object Fax_SetFaxApplicationState(Request r)
		{
			FaxJob fax = FindFax(SignIn(r), Guid.Parse(r.List("Ids").Single()));
			Dictionary<string, string> p = MethodParams(r);
			St.AppStates[(fax.Id, Parse<ApplicationName>(p["ApplicationType"]))] = Parse<ApplicationState>(p["ApplicationState"]);
			return true;
		}

		/// <summary>The categories the posted faxes were classified under.</summary>
		object Profile_GetFaxTransCategoriesByFaxTransJobId(Request r)
		{
			Login login = SignIn(r);
			List<Guid> ids = r.List<FaxIdItem>("FaxIds").SelectMany(i => (FindFax(login, i.Id) as InboundFax)?.CategoryIds ?? new List<Guid>()).ToList();
			return St.FaxCategories.Where(c => ids.Contains(c.Id)).ToList();
		}

		object Workflow_GetFaxDownloadUrls(Request r) => Downloads(r, token => r.Context.Request.Url.GetLeftPart(UriPartial.Authority) + "/Download/" + token);

		object Workflow_GetFaxDownloadTokens(Request r) => Downloads(r, token => token);

		/// <summary>Each posted fax of the product with a new download token of its file in the posted format, shown in Url.</summary>
		List<FaxDescItem> Downloads(Request r, Func<string, string> show)
		{
			Login login = SignIn(r);
			string format = r["Format"];
			if (format != "pdf" && format != "tiff")
				throw new Fail("Unsupported download format: " + format);
			return r.List<FaxIdItem>("FaxIds").Select(i =>
			{
				FaxJob fax = FindFax(login, i.Id, r.Guid("ProductId"));
				if (!HasFile(fax))
					throw new Fail("No file is available for fax " + fax.Id + ".");
				string token = Guid.NewGuid().ToString("N");
				St.Downloads[token] = (fax, format);
				FaxDescItem desc = Desc(fax);
				desc.Url = show(token);
				return desc;
			}).ToList();
		}

		/// <summary>Answers a GET on /Download/{token} with the fax's file in the token's format: 404 for an unknown token, 500
		/// when the file can't be converted.</summary>
		void Download(HttpListenerContext c, string token)
		{
			try
			{
				if (!St.Downloads.TryGetValue(token, out (FaxJob Fax, string Format) d))
					c.Response.StatusCode = 404;
				else
				{
					byte[] file = d.Format == "pdf" ? Pdf.FromFiles(d.Fax.Files) : FaxConverter.ToFaxTiff(d.Fax.Files, d.Fax.FaxQuality);
					c.Response.ContentType = d.Format == "pdf" ? "application/pdf" : "image/tiff";
					c.Response.AddHeader("Content-Disposition", "attachment; filename=" + d.Fax.Id + "." + d.Format);
					c.Response.OutputStream.Write(file, 0, file.Length);
				}
			}
			catch (Fail)
			{
				c.Response.StatusCode = 500;
			}
			c.Response.Close();
		}

		/// <summary>The workflows of the products the login has a right to.</summary>
		object Workflow_GetProductWorkflow(Request r)
		{
			Login login = SignIn(r);
			return St.Workflows.Where(w => login.HasRight(w.ProductId)).ToList();
		}

		object Workflow_GetWorkflowState(Request r)
		{
			Login login = SignIn(r);
			return r.List<FaxIdItem>("FaxIds").Select(i => FindFax(login, i.Id)).Select(f => new WorkflowInfo
			{
				ProductId = f.ProductId,
				WorkFlowDesc = St.Workflows.FirstOrDefault(w => w.ProductId == f.ProductId)?.WorkFlowDesc,
				FaxId = new FaxIdItem { Id = f.Id },
				WorkFlowState = St.WorkflowStates.TryGetValue(f.Id, out string s) ? s : f.State
			}).ToList();
		}

		/// <summary>Marks the posted faxes' classification as wrong, as reported from the feedback email.</summary>
		object Workflow_SendClassificationError(Request r)
		{
			Login login = SignIn(r);
			if (string.IsNullOrEmpty(r["FeedbackEmail"]))
				throw new Fail("No feedback email was given.");
			foreach (FaxIdItem i in r.List<FaxIdItem>("FaxIds"))
				St.WorkflowStates[FindFax(login, i.Id).Id] = "Classification error reported by " + r["FeedbackEmail"];
			return true;
		}
	}
}
