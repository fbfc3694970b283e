// Stand-in for the fax service's Profile_* methods that SELVILOR.SDK.Mgt.Internal.ProfileInterfaceRaw calls: products and
// plans, account and user settings, fax destinations, allowed senders, completion callbacks, cover pages, delivery
// destinations, customer messages, fax categories and the Box.com credentials. No outside system is reached: Box.com's
// answers come from the enterprises in data.json's "Profile" section, number lookups from its zones.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Models.Internal;

namespace FaxApi
{
	partial class State
	{
		public ProfileData Profile { get; set; } = new ProfileData();
	}

	/// <summary>The "Profile" section of data.json and what the Profile_* requests store (by product, fax or login id).</summary>
	class ProfileData
	{
		public List<ProfilePlan> Plans { get; set; }
		public Dictionary<Guid, Guid> ProductPlans { get; set; }
		public List<NumberZone> Zones { get; set; }
		public List<SystemCategory> SystemCategories { get; set; }
		public List<BoxEnterprise> BoxEnterprises { get; set; }
		public AccountFaxConsoleConfig ConsoleConfig { get; set; }
		public GenericItem BoxCred;
		public readonly Dictionary<Guid, List<ContainerItem>> FaxDestinations = new Dictionary<Guid, List<ContainerItem>>();
		public readonly Dictionary<Guid, List<ContainerItem>> Callbacks = new Dictionary<Guid, List<ContainerItem>>();
		public readonly Dictionary<Guid, List<List<NameValueItem>>> DeliveryDestinations = new Dictionary<Guid, List<List<NameValueItem>>>();
		public readonly Dictionary<Guid, List<FaxCategory>> FaxCategories = new Dictionary<Guid, List<FaxCategory>>();
		public readonly Dictionary<Guid, DateTime> CategoriesEnabledUtc = new Dictionary<Guid, DateTime>();
		public readonly Dictionary<Guid, Guid> DefaultCoverPages = new Dictionary<Guid, Guid>();
		public readonly Dictionary<Guid, UserSettingsItem> UserSettings = new Dictionary<Guid, UserSettingsItem>();
		public readonly List<GenericItem> AllowedSenders = new List<GenericItem>();
		public List<FaxCoverPageItem> CoverPages { get; set; } = new List<FaxCoverPageItem>();
		public readonly List<StoredMessage> Messages = new List<StoredMessage>();
	}

	/// <summary>A plan; MaxZone is the farthest international zone its products may fax to.</summary>
	class ProfilePlan : PlanItem
	{
		public InternationalZone MaxZone { get; set; }
	}

	/// <summary>The international zone of the numbers that begin with Prefix.</summary>
	class NumberZone
	{
		public string Prefix { get; set; }
		public InternationalZone Zone { get; set; }
	}

	class SystemCategory : FaxCategory
	{
		public bool IsRequired;
	}

	/// <summary>Box.com's side: an enterprise app's credentials and the folders they see.</summary>
	class BoxEnterprise
	{
		public string EnterpriseId, ClientId, ClientSecret;
		public List<BoxDotComFolder> Folders;
	}

	/// <summary>A customer message about an entity: a product, the account or a login.</summary>
	class StoredMessage
	{
		public Guid RefEntityId;
		public CustomerMessageItem Message;
	}

	partial class Service
	{
		ProfileData Pr => St.Profile;

		/// <summary>SignIn, then refuses an account id (posted as AccountId or in the AccountInfo JSON) other than the account.</summary>
		Login SignInAccount(Request r)
		{
			Login login = SignIn(r);
			Guid? id = r.Guid("AccountId") ?? (r["AccountInfo"] == null ? (Guid?)null : JsonConvert.DeserializeObject<AccountItem>(r["AccountInfo"]).AccountId);
			if (id != null)
				AccountScope(id);
			return login;
		}

		static List<T> Of<T>(Dictionary<Guid, List<T>> map, Guid? key) => map.TryGetValue(key.Value, out List<T> list) ? list : map[key.Value] = new List<T>();

		/// <summary>The values of every MethodParams item of that name.</summary>
		static IEnumerable<string> Params(Request r, string name) => r.List<NameValueItem>("MethodParams").Where(p => p.Name == name).Select(p => p.Value);

		static string Param(Request r, string name) => Params(r, name).FirstOrDefault();

		static bool IsF2E(ProductItem p) => p.ProductType.ConvertToSdkProdType() == ProductType.FaxToEmail;

		F2EProductItem ProductOf(Guid? id) => St.Products.FirstOrDefault(p => p.Id == id) ?? throw new Fail("Unknown product: " + id);

		Guid PlanOf(Guid productId) => Pr.ProductPlans.TryGetValue(productId, out Guid plan) ? plan : Guid.Empty;

		// Products and plans.
		object Profile_GetProductCount(Request r) { SignInAccount(r); return St.Products.Count; }
		object Profile_GetF2EProductCount(Request r) { SignInAccount(r); return St.Products.Count(IsF2E); }
		object Profile_GetProductIdList(Request r) { SignInAccount(r); return St.Products.Select(p => p.Id).ToList(); }
		object Profile_GetF2EProductIdList(Request r) { SignInAccount(r); return St.Products.Where(IsF2E).Select(p => p.Id).ToList(); }
		object Profile_GetF2EProductList(Request r) { SignInAccount(r); return St.Products.Where(IsF2E).ToList(); }
		object Profile_GetF2EProductDetail(Request r) => Fax_GetF2EProductDetail(r);
		object Profile_GetAccountPlans(Request r) { SignIn(r); return Pr.Plans; }

		/// <summary>The account's products, only those in Ids when any are posted.</summary>
		object Profile_GetProductList(Request r)
		{
			SignInAccount(r);
			List<Guid> ids = r.List("Ids").Select(Guid.Parse).ToList();
			return St.Products.Where(p => ids.Count == 0 || ids.Contains(p.Id)).ToList();
		}

		/// <summary>Changes the name and outbound CSID and ANI; the number and type stay.</summary>
		object Profile_SetProductInfo(Request r)
		{
			Login login = SignIn(r);
			var info = JsonConvert.DeserializeObject<ProductItem>(r["ProductInfo"]);
			F2EProductItem product = ProductOf(info.Id);
			Right(login, product.Id);
			product.Name = info.Name;
			product.OutboundCSID = info.OutboundCSID;
			product.OutboundANI = info.OutboundANI;
			return true;
		}

		/// <summary>A product of the plan's type on a number not in use, named as posted or as the plan; its CSID and ANI are
		/// the number. The login that adds it gets a right to it.</summary>
		object Profile_AddNewProduct(Request r)
		{
			Login login = SignInAccount(r);
			ProfilePlan plan = Pr.Plans.FirstOrDefault(p => p.Id == r.Guid("PlanId")) ?? throw new Fail("Unknown plan: " + r["PlanId"]);
			string number = r["Number"] ?? "";
			if (!FaxNumber.IsMatch(number))
				throw new Fail("Invalid fax number: " + number);
			if (St.Products.Any(p => p.FaxNumber == number))
				throw new Fail("The number is in use: " + number);
			var product = new F2EProductItem { Id = Guid.NewGuid(), Name = r["Name"] ?? plan.Name, FaxNumber = number, OutboundCSID = number, OutboundANI = number, ProductType = plan.ProductType };
			St.Products.Add(product);
			Pr.ProductPlans[product.Id] = plan.Id;
			login.Info.AclList.Add(new LoginACLItem { Id = Guid.NewGuid(), LoginId = login.Info.Id, EntityId = product.Id, ACLType = ACLType.Product });
			return product;
		}

		/// <summary>The product's record (the SDK's product item has no usage fields to carry counts in).</summary>
		object Profile_GetFaxUsageByProductId(Request r) { SignIn(r); return ProductOf(r.Guid("ProductId")); }

		// Account and user.
		object Profile_SetAccountInfo(Request r)
		{
			SignInAccount(r);
			St.Account.Name = JsonConvert.DeserializeObject<AccountItem>(r["AccountInfo"]).Name;
			return true;
		}

		object Profile_SetMyDefaultProduct(Request r)
		{
			Pr.UserSettings[SignIn(r).Info.Id] = new UserSettingsItem { DefaultProductId = r.Guid("ProductId").Value };
			return true;
		}

		object Profile_SetMyUserSettings(Request r)
		{
			Login login = SignIn(r);
			var settings = JsonConvert.DeserializeObject<UserSettingsItem>(r["UserSettings"]);
			Right(login, settings.DefaultProductId);
			Pr.UserSettings[login.Info.Id] = settings;
			return true;
		}

		/// <summary>The account's console settings with each product's plan and since when it has categories.</summary>
		object Profile_GetAccountFaxConsoleConfig(Request r)
		{
			SignInAccount(r);
			AccountFaxConsoleConfig config = Pr.ConsoleConfig.Clone();
			config.ShowCategoryUpgradeOption = Pr.CategoriesEnabledUtc.Count == 0;
			config.ProductConfigs = St.Products.Select(p =>
			{
				bool on = Pr.CategoriesEnabledUtc.TryGetValue(p.Id, out DateTime since);
				return new ProductFaxConsoleConfig { ProductId = p.Id, PlanId = PlanOf(p.Id), AiEnabled = on, AiEnabledUtc = since };
			}).ToList();
			return config;
		}

		/// <summary>Each number's zone is that of the longest matching prefix in Zones (a number without + is domestic); it
		/// is callable when a plan of the account's products reaches that zone.</summary>
		object Profile_LookupNumbers(Request r)
		{
			SignInAccount(r);
			InternationalZone reach = Pr.Plans.Where(pl => St.Products.Any(p => PlanOf(p.Id) == pl.Id)).Select(pl => pl.MaxZone).DefaultIfEmpty().Max();
			return r.List("Numbers").Select(n =>
			{
				var result = new NumberLookupResult { Number = n };
				string digits = Regex.Replace(n, @"[ ()\-.]", "");
				NumberZone zone = Pr.Zones.Where(z => digits.StartsWith(z.Prefix)).OrderByDescending(z => z.Prefix.Length).FirstOrDefault();
				if (!FaxNumber.IsMatch(n))
					result.Reason = "Not a fax number.";
				else if (digits.StartsWith("+") && zone == null)
					result.Reason = "No zone is known for this number.";
				else
				{
					result.Zone = zone?.Zone ?? InternationalZone.None;
					result.IsInternational = result.Zone != InternationalZone.None;
					result.IsCallableWithinPlan = result.Zone <= reach;
					if (!result.IsCallableWithinPlan)
						result.Reason = "The account's plans do not reach " + result.Zone + ".";
				}
				return result;
			}).ToList();
		}

		// Fax destinations and completion callbacks of a product (SignIn checks the right to the posted ProductId).
		object Profile_GetFaxDestinations(Request r) { SignIn(r); return Of(Pr.FaxDestinations, r.Guid("ProductId")); }
		object Profile_SetFaxDestinations(Request r) { SignIn(r); Pr.FaxDestinations[r.Guid("ProductId").Value] = r.List<ContainerItem>("ItemContainers"); return true; }
		object Profile_GetOutboundFaxCompleteCallbacks(Request r) { SignIn(r); return Of(Pr.Callbacks, r.Guid("ProductId")); }
		object Profile_SetOutboundFaxCompleteCallbacks(Request r) { SignIn(r); Pr.Callbacks[r.Guid("ProductId").Value] = r.List<ContainerItem>("ItemContainers"); return true; }

		// Allowed senders: GenericItems of type FFSender, each naming its product in ProdId.
		object Profile_GetAllowedSenderList(Request r)
		{
			SignIn(r);
			return Pr.AllowedSenders.Where(s => s["ProdId"] == r.Guid("ProductId").ToString()).ToList();
		}

		/// <summary>Replaces the product's senders with those posted, each stored under that product.</summary>
		object Profile_SetAllowedSenders(Request r)
		{
			SignIn(r);
			string productId = r.Guid("ProductId").ToString();
			Pr.AllowedSenders.RemoveAll(s => s["ProdId"] == productId);
			foreach (GenericItem sender in r.List<GenericItem>("ItemContainers"))
			{
				sender["ProdId"] = productId;
				Pr.AllowedSenders.Add(sender);
			}
			return true;
		}

		/// <summary>Adds the sender to the product it names, in place of one with its Id.</summary>
		object Profile_AddAllowedSender(Request r)
		{
			Login login = SignIn(r);
			GenericItem sender = r.List<GenericItem>("GenericItems").Single();
			Right(login, Guid.Parse(sender["ProdId"]));
			Pr.AllowedSenders.RemoveAll(s => s["Id"] == sender["Id"]);
			Pr.AllowedSenders.Add(sender);
			return true;
		}

		object Profile_DeleteAllowedSender(Request r)
		{
			Login login = SignIn(r);
			string id = r.List<GenericItem>("GenericItems").Single()["Id"];
			GenericItem stored = Pr.AllowedSenders.FirstOrDefault(s => s["Id"] == id) ?? throw new Fail("Unknown sender: " + id);
			Right(login, Guid.Parse(stored["ProdId"]));
			return Pr.AllowedSenders.Remove(stored);
		}

		/// <summary>Whether the address is an allowed sender of any product; asked without credentials.</summary>
		object Profile_CheckAllowedSender(Request r) => Pr.AllowedSenders.Any(s => string.Equals(s["EmailAddress"], r["FeedbackEmail"], StringComparison.OrdinalIgnoreCase));

		// Cover pages of the account.
		FaxCoverPageItem CoverPage(Guid id) => Pr.CoverPages.FirstOrDefault(c => c.Id == id) ?? throw new Fail("Unknown cover page: " + id);

		object Profile_GetCoverPages(Request r) { SignInAccount(r); return Pr.CoverPages; }
		object Profile_GetCoverPage(Request r) { SignIn(r); return CoverPage(Guid.Parse(r.List("Ids").Single())); }

		object Profile_GetCoverPagesDescriptions(Request r)
		{
			SignInAccount(r);
			return Pr.CoverPages.Select(c => new FaxCoverPageItem { Id = c.Id, Name = c.Name, Description = c.Description }).ToList();
		}

		/// <summary>Stores the page in place of the one with its Id; a page without an Id gets one.</summary>
		object Profile_SaveCoverPage(Request r)
		{
			SignIn(r);
			var page = JsonConvert.DeserializeObject<FaxCoverPageItem>(r["FaxCoverPage"]);
			if (page.Id == Guid.Empty)
				page.Id = Guid.NewGuid();
			Pr.CoverPages.RemoveAll(c => c.Id == page.Id);
			Pr.CoverPages.Add(page);
			return true;
		}

		object Profile_DeleteCoverPage(Request r)
		{
			SignIn(r);
			return Pr.CoverPages.Remove(CoverPage(JsonConvert.DeserializeObject<FaxCoverPageItem>(r["FaxCoverPage"]).Id));
		}

		object Profile_SetDefaultProductCoverPage(Request r)
		{
			SignIn(r);
			Pr.DefaultCoverPages[r.Guid("ProductId").Value] = CoverPage(Guid.Parse(Param(r, "CoverPageId"))).Id;
			return true;
		}

		// Delivery destinations of a product: each a list of name/value pairs as the SDK flattens it.
		object Profile_GetDeliveryDestinations(Request r) { SignIn(r); return Of(Pr.DeliveryDestinations, r.Guid("ProductId")); }

		/// <summary>Stores the pairs in place of the destination with their DeliveryDestinationId; the empty id gets a new one.</summary>
		object Profile_PutDeliveryDestination(Request r)
		{
			SignIn(r);
			List<NameValueItem> pairs = r.List<NameValueItem>("MethodParams");
			NameValueItem id = pairs.First(p => p.Name == "DeliveryDestinationId");
			if (!Guid.TryParse(id.Value, out Guid given) || given == Guid.Empty)
				id.Value = Guid.NewGuid().ToString();
			List<List<NameValueItem>> list = Of(Pr.DeliveryDestinations, r.Guid("ProductId"));
			list.RemoveAll(d => d.Any(p => p.Name == id.Name && p.Value == id.Value));
			list.Add(pairs);
			return true;
		}

		object Profile_DeleteDeliveryDestination(Request r)
		{
			SignIn(r);
			string id = Param(r, "DeliveryDestinationId");
			if (Of(Pr.DeliveryDestinations, r.Guid("ProductId")).RemoveAll(d => d.Any(p => p.Name == "DeliveryDestinationId" && p.Value == id)) == 0)
				throw new Fail("Unknown delivery destination: " + id);
			return true;
		}

		// Customer messages.
		/// <summary>A message about the entity in Ids (its visibility as its Type) that expires after 30 days.</summary>
		object Profile_Test_CreateCustomerMessage(Request r)
		{
			SignIn(r);
			var message = new CustomerMessageItem
			{
				Id = Guid.NewGuid(), Type = Param(r, "messagevisibility"), MessageUTC = DateTime.UtcNow, ExpiresUTC = DateTime.UtcNow.AddDays(30),
				Subject = Param(r, "subject"), TextContent = Param(r, "content"), HtmlContent = WebUtility.HtmlDecode(Param(r, "htmlcontent")),
				MessageState = Param(r, "messagestate") ?? nameof(MessageState.UnRead), MessagePriority = Param(r, "messagepriority") ?? nameof(MessagePriority.UnAssigned)
			};
			Pr.Messages.Add(new StoredMessage { RefEntityId = Guid.Parse(r.List("Ids").Single()), Message = message });
			return true;
		}

		/// <summary>The messages not deleted about the product; with none posted, about the login, the account or a product
		/// the login has a right to.</summary>
		object Profile_GetCustomerMessages(Request r)
		{
			Login login = SignIn(r);
			Guid? productId = r.Guid("ProductId");
			return Pr.Messages.Where(m => m.Message.MessageState != nameof(MessageState.Deleted) && (productId != null ? m.RefEntityId == productId
				: m.RefEntityId == login.Info.Id || m.RefEntityId == St.Account.AccountId || login.HasRight(m.RefEntityId))).Select(m => m.Message).ToList();
		}

		object Profile_UpdateCustomerMessage(Request r)
		{
			SignIn(r);
			string state = Param(r, "messagestate") ?? throw new Fail("No message state was given.");
			foreach (Guid id in r.List("Ids").Select(Guid.Parse))
				(Pr.Messages.FirstOrDefault(m => m.Message.Id == id) ?? throw new Fail("Unknown message: " + id)).Message.MessageState = state;
			return true;
		}

		// Box.com credentials of the account, checked against Box.com's enterprises in data.json.
		BoxEnterprise Enterprise(GenericItem cred) => cred == null ? null
			: Pr.BoxEnterprises.FirstOrDefault(e => e.EnterpriseId == cred["EnterpriseId"] && e.ClientId == cred["ClientId"] && e.ClientSecret == cred["ClientSecret"]);

		object Profile_HasBoxDotComCred(Request r) { SignInAccount(r); return Pr.BoxCred != null; }
		object Profile_GetBoxDotComCred(Request r) { SignInAccount(r); return Pr.BoxCred ?? throw new Fail("No Box.com credentials are stored."); }
		object Profile_SetBoxDotComCred(Request r) { SignInAccount(r); return Pr.BoxCred = r.List<GenericItem>("GenericItems").Single(); }

		/// <summary>Whether Box.com knows the posted credentials, or else the stored ones.</summary>
		object Profile_TestBoxDotComCred(Request r) { SignInAccount(r); return Enterprise(r.List<GenericItem>("GenericItems").SingleOrDefault() ?? Pr.BoxCred) != null; }

		object Profile_DeleteBoxDotComCred(Request r)
		{
			SignInAccount(r);
			bool had = Pr.BoxCred != null;
			Pr.BoxCred = null;
			return had;
		}

		object Profile_GetBoxDotComFolders(Request r)
		{
			SignInAccount(r);
			BoxEnterprise enterprise = Enterprise(Pr.BoxCred) ?? throw new Fail("Box.com refused the stored credentials.");
			return enterprise.Folders.Select(f =>
			{
				var folder = new GenericItem { ItemTypeName = "BoxDotComFolder" };
				folder["Name"] = f.Name;
				folder["FolderId"] = f.FolderId;
				folder["ParentFolderId"] = f.ParentFolderId;
				return folder;
			}).ToList();
		}

		// Fax categories: the system ones and those set on faxes; categories are turned on per product.
		/// <summary>The system categories with each flag posted True, and of the industry when one is posted.</summary>
		object Profile_GetSystemCategories(Request r)
		{
			SignIn(r);
			Func<string, bool> on = flag => Param(r, flag) == bool.TrueString;
			string industry = Param(r, "Industry");
			return Pr.SystemCategories.Where(c => (!on("IsTemplate") || c.IsTemplate) && (!on("IsDefault") || c.IsDefault) && (!on("IsRequired") || c.IsRequired)
				&& (!on("IsAiEnabled") || c.IsAiEnabled) && (string.IsNullOrEmpty(industry) || string.Equals(c.Industry.ToString(), industry, StringComparison.OrdinalIgnoreCase))).ToList();
		}

		/// <summary>The system categories and those set on the account's faxes (the product's, when one is posted).</summary>
		object Profile_GetAvailableCategories(Request r)
		{
			SignInAccount(r);
			Guid? productId = r.Guid("ProductId");
			IEnumerable<FaxCategory> used = Pr.FaxCategories.Where(f => productId == null || St.Faxes.First(x => x.Id == f.Key).ProductId == productId).SelectMany(f => f.Value);
			return Pr.SystemCategories.Concat(used).GroupBy(c => c.Id).Select(g => g.First()).ToList();
		}

		object Profile_AddCategories(Request r) => SetCategories(r, true);
		object Profile_RemoveCategories(Request r) => SetCategories(r, false);

		/// <summary>Sets (or removes) the posted categories on each posted fax; a category added without an Id gets one, and
		/// every category removed must be on every fax.</summary>
		bool SetCategories(Request r, bool add)
		{
			Login login = SignIn(r);
			List<FaxCategory> categories = r.List<FaxCategory>("CategoryContainer");
			List<FaxJob> faxes = r.List<FaxIdItem>("FaxIds").Select(id => St.Faxes.FirstOrDefault(f => f.Id == id.Id) ?? throw new Fail("Unknown fax: " + id.Id)).ToList();
			faxes.ForEach(fax => Right(login, fax.ProductId));
			if (add)
				categories.Where(c => c.Id == Guid.Empty).ToList().ForEach(c => c.Id = Guid.NewGuid());
			else
				foreach (FaxJob fax in faxes)
				{
					FaxCategory missing = categories.FirstOrDefault(c => !Of(Pr.FaxCategories, fax.Id).Any(x => x.Id == c.Id));
					if (missing != null)
						throw new Fail("Fax " + fax.Id + " has no category " + (missing.Name ?? missing.Id.ToString()) + ".");
				}
			foreach (FaxJob fax in faxes)
			{
				List<FaxCategory> set = Of(Pr.FaxCategories, fax.Id);
				set.RemoveAll(c => categories.Any(x => x.Id == c.Id));
				if (add)
					set.AddRange(categories);
			}
			return true;
		}

		/// <summary>Turns categories on, from now, for each product of the account not yet on.</summary>
		object Profile_EnableButtonClicked(Request r)
		{
			SignInAccount(r);
			foreach (F2EProductItem p in St.Products.Where(p => !Pr.CategoriesEnabledUtc.ContainsKey(p.Id)))
				Pr.CategoriesEnabledUtc[p.Id] = DateTime.UtcNow;
			return true;
		}

		object Profile_HasCategoriesEnabled(Request r) { SignInAccount(r); return Pr.CategoriesEnabledUtc.Count > 0; }

		/// <summary>Since when the account's products on the plan have categories.</summary>
		object Profile_GetCategoriesEnabledUtc(Request r)
		{
			SignInAccount(r);
			List<DateTime> since = Pr.CategoriesEnabledUtc.Where(e => PlanOf(e.Key) == r.Guid("PlanId")).Select(e => e.Value).ToList();
			return since.Count > 0 ? since.Min() : throw new Fail("Categories are not on for plan " + r["PlanId"] + ".");
		}
	}
}
