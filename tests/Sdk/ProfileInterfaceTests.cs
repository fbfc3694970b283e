/*
 * Tests of the profile calls that change account data: products, account and user settings, fax
 * and delivery destinations, allowed senders, cover pages, Box credentials, categories, callbacks
 * and customer messages. The collection defined here gives these tests their own fixture with
 * parallel runs disabled, so their changes stay out of other test classes. The constructor points
 * the static templates of three interfaces at that fixture. The tests in this class share its
 * data, so each test uses fresh ids, compares counts taken before and after its own change, or
 * deletes what it added.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using SELVILOR.SDK.Fax;
using SELVILOR.SDK.Mgt;
using SELVILOR.SDK.Models;
using Tests.Support;
using Xunit;

namespace Tests.Sdk
{
	/// <summary>A stand-in of its own, since these jobs add products and change the account.</summary>
	[CollectionDefinition("FaxApiProfile", DisableParallelization = true)]
	public class FaxApiProfileCollection : ICollectionFixture<FaxApiFixture>
	{
	}

	/// <summary>The SDK's profile jobs through ProfileInterface against the stand-in (seed: stubs/FaxApi/data.json).</summary>
	[Collection("FaxApiProfile")]
	public class ProfileInterfaceTests
	{
		/// <summary>
		/// The login used by every test here except the refusal checks, which use the second login.
		/// </summary>
		const string U = "alice", P = "alice-pass";
		static readonly Guid Account = new Guid("a1000000-0000-4000-8000-000000000001"),
			Line = new Guid("b1000000-0000-4000-8000-000000000001"), F2E = new Guid("b1000000-0000-4000-8000-000000000002");

		/// <summary>
		/// xUnit passes in the collection's fixture; the static templates are set before any test
		/// body runs.
		/// </summary>
		public ProfileInterfaceTests(FaxApiFixture fx)
		{
			FaxInterface.RestUrlTemplate = ProfileInterface.RestUrlTemplate = SecurityInterface.RestUrlTemplate = fx.RestUrlTemplate;
		}

		[Fact]
		public void Products()
		{
			// The counts are taken first so the checks after adding compare with count + 1 rather
			// than fixed numbers; the account-less and account forms of the calls are mixed on
			// purpose.
			int count = ProfileInterface.GetProductCount(U, P).Result, f2eCount = ProfileInterface.GetF2EProductCount(U, P, Account).Result;
			// Single throws unless exactly one plan is of type FaxToEmail.
			Plan plan = ProfileInterface.GetPlanList(U, P).Result.Single(p => p.ProductType == ProductType.FaxToEmail);
			// A provisioned number on the account, using the FaxToEmail plan, named at creation.
			var added = ProfileInterface.AddNewProduct(U, P, Account, plan.Id, "+15550109001", NumberSource.Provisioned, "Front Desk");
			Assert.True(added.Success, added.ErrorString);
			Assert.Equal(ProductType.FaxToEmail, added.Result.ProductType);
			Assert.Equal(count + 1, ProfileInterface.GetProductCount(U, P, Account).Result);
			Assert.Equal(f2eCount + 1, ProfileInterface.GetF2EProductCount(U, P).Result);
			Assert.Contains(added.Result.Id, ProfileInterface.GetProductIdList(U, P).Result);
			// Exactly the seeded F2E product followed by the new one, in that order; this holds
			// only while no other test in the class adds an F2E product.
			Assert.Equal(new[] { F2E, added.Result.Id }, ProfileInterface.GetF2EProductIdList(U, P).Result);

			// The product returned by the add call is edited in place and sent back whole.
			Product product = added.Result;
			product.Name = "Reception";
			product.OutboundCSID = "RECEPTION";
			Assert.True(ProfileInterface.SetProductInfo(U, P, product).Result);
			// The id list limits the result to the edited product.
			Product listed = ProfileInterface.GetProductList(U, P, new List<Guid> { product.Id }).Result.Single();
			// Name and CSID carry the edit; the fax number is the one given at creation.
			Assert.Equal(new[] { "Reception", "RECEPTION", "+15550109001" }, new[] { listed.Name, listed.OutboundCSID, listed.FaxNumber });
			Assert.Equal("Reception", ProfileInterface.GetF2EProductDetail(U, P, product.Id).Result.Name);
			Assert.True(ProfileInterface.SetMyDefaultProduct(U, P, product.Id).Result);
		}

		[Fact]
		public void AccountAndUser()
		{
			// Only AccountId and Name are set; the new name is read back through FaxInterface.
			Assert.True(ProfileInterface.SetAccountInfo(U, P, new AccountInfo { AccountId = Account, Name = "Renamed Account" }).Result);
			Assert.Equal("Renamed Account", FaxInterface.GetAccountInfo(U, P).Result.Name);
			Assert.True(ProfileInterface.SetMyUserSettings(U, P, new UserSettings { DefaultProductId = Line }).Result);
			// The second login may not choose Line as its default product, so the call fails.
			Assert.False(ProfileInterface.SetMyUserSettings("bob", "bob-pass", new UserSettings { DefaultProductId = Line }).Success);

			AccountFaxConsoleConfig config = ProfileInterface.GetAccountFaxConsoleConfig(U, P, Account).Result;
			Assert.True(config.EnableAuditLog);
			// The line's plan id comes from the account's console config; the Categories test
			// reads the same value.
			Assert.Equal(new Guid("93000000-0000-4000-8000-000000000001"), config.ProductConfigs.Single(c => c.ProductId == Line).PlanId);
			// Usage over the last seven days comes back with the product's own id.
			Assert.Equal(F2E, ProfileInterface.GetFaxUsageByProductId(U, P, F2E, DateTime.UtcNow.AddDays(-7), DateTime.UtcNow).Result.Id);

			// Four inputs: a domestic number, two international numbers and a two-digit string
			// that is no fax number.
			var numbers = ProfileInterface.LookupNumbers(U, P, Account, new List<string> { "(555) 0100-300", "+44 20 5550 0100", "+61 2 5550 0100", "12" }).Result;
			// Zones per input: domestic gives None, the two international numbers give Zone1 and
			// Zone2, and the invalid one gives None.
			Assert.Equal(new[] { "None", "Zone1", "Zone2", "None" }, numbers.Select(n => n.Zone.ToString()));
			Assert.Equal(new[] { false, true, true, false }, numbers.Select(n => n.IsInternational));
			// Only the first two are callable within the plan; the second international number is
			// international but not callable.
			Assert.Equal(new[] { true, true, false, false }, numbers.Select(n => n.IsCallableWithinPlan));
			// Only the invalid input gets this reason.
			Assert.Equal("Not a fax number.", numbers[3].Reason);
		}

		[Fact]
		public void FaxDestinations()
		{
			var receiver = new FaxReceiver { Name = "Desk", EmailAddress = "desk@example.test", DeliveryType = DeliveryType.Tiff, AddrType = AddrType.Cc };
			// The set replaces the line's destinations, so exactly one comes back.
			Assert.True(ProfileInterface.SetFaxDestinations(U, P, Line, new List<FaxDest> { receiver }).Result);
			// GetFaxDestinations returns FaxDest items; the cast recovers the receiver's own
			// fields.
			var back = (FaxReceiver)ProfileInterface.GetFaxDestinations(U, P, Line).Result.Single();
			Assert.Equal(new object[] { "Desk", "desk@example.test", DeliveryType.Tiff, AddrType.Cc }, new object[] { back.Name, back.EmailAddress, back.DeliveryType, back.AddrType });
		}

		[Fact]
		public void AllowedSenders()
		{
			// No ProductId on this one: the set call below supplies F2E.
			var one = new AllowedSender { EmailAddress = "one@example.test" };
			var two = new AllowedSender { ProductId = F2E, EmailAddress = "two@example.test", SendFeedback = false };
			Assert.True(ProfileInterface.SetAllowedSenders(U, P, F2E, new List<AllowedSender> { one }).Result);
			// The add call takes the product from the sender's own ProductId and appends to the
			// set list.
			Assert.True(ProfileInterface.AddAllowedSender(U, P, two).Result);
			var list = ProfileInterface.GetAllowedSenderList(U, P, F2E).Result;
			Assert.Equal(new[] { "one@example.test", "two@example.test" }, list.Select(s => s.EmailAddress));
			// Both entries carry F2E, the first taking it from the set call's argument.
			Assert.Equal(new[] { F2E, F2E }, list.Select(s => s.ProductId));
			Assert.False(list[1].SendFeedback);

			// Needs no login, and matches the address case-insensitively.
			Assert.True(ProfileInterface.CheckAllowedSender("TWO@example.test").Result);
			Assert.True(ProfileInterface.DeleteAllowedSender(U, P, two).Result);
			// After the delete the same address no longer passes the check.
			Assert.False(ProfileInterface.CheckAllowedSender("two@example.test").Result);
		}

		[Fact]
		public void CoverPages()
		{
			// A new Guid per run, so the cover page cannot clash with seeded pages or earlier
			// runs.
			var page = new FaxCoverPage { Id = Guid.NewGuid(), Name = "Plain", Description = "A plain page", FileContents = new byte[] { 1, 2, 3 } };
			Assert.True(ProfileInterface.SaveFaxCoverPage(U, P, page).Result);
			Assert.Equal(page.FileContents, ProfileInterface.GetFaxCoverPage(U, P, page.Id).Result.FileContents);
			// The per-account list carries file contents too.
			Assert.Equal(page.FileContents, ProfileInterface.GetFaxCoverPages(U, P, Account).Result.Single(c => c.Id == page.Id).FileContents);
			FaxCoverPage described = ProfileInterface.GetFaxCoverPagesDescriptions(U, P).Result.Single(c => c.Id == page.Id);
			Assert.Equal("A plain page", described.Description);
			// The description list leaves out file contents.
			Assert.Null(described.FileContents);
			// Sets the default through the object overload.
			Assert.True(ProfileInterface.SetDefaultProductCoverPage(U, P, Line, page).Result);

			Assert.True(ProfileInterface.DeleteFaxCoverPage(U, P, page).Result);
			Assert.False(ProfileInterface.GetFaxCoverPage(U, P, page.Id).Success);
			// The Guid overload fails once the page is gone.
			Assert.False(ProfileInterface.SetDefaultProductCoverPage(U, P, Line, page.Id).Success);
		}

		[Fact]
		public void DeliveryDestinations_EachKindSurvivesTheRoundTrip()
		{
			// One destination of each kind, with every field filled, so the JSON comparison below
			// covers all of them.
			var sent = new List<BaseDeliveryDestination>
			{
				new EmailDeliveryDestination { DeliveryType = DeliveryMethodType.Email_Default_, DeliveryContentType = DeliveryType.Pdf, To = new List<string> { "a@example.test", "b@example.test" },
					Cc = new List<string> { "c@example.test" }, Bcc = new List<string>(), FileName_TemplateOnly = "{@jobid}", FileName_NoExt = "fax", UseSSOLink = true },
				new FtpDeliveryDestination { DeliveryType = DeliveryMethodType.Ftp_SecureFtp_, DeliveryContentType = DeliveryType.Tiff, ServerName = "ftp.example.test", Port = 2121,
					UserName = "up", Password = "secret", SubFolder = "in", InternalPath = "/faxes", FileName_TemplateOnly = "{@prodid}", FileName_NoExt = "f" },
				new HttpDeliveryDestination { DeliveryType = DeliveryMethodType.Http_WebHook_, DeliveryContentType = DeliveryType.Pdf, Url = "http://127.0.0.1/hook?job={@jobid}" },
				new UploadDeliveryDestination { DeliveryType = DeliveryMethodType.Http_Upload_, DeliveryContentType = DeliveryType.PdfOcr, Url = "http://127.0.0.1/up", Url_TemplateOnly = "http://127.0.0.1/{@dir}",
					Method = HttpMethod.PUT, ContentType = "application/pdf", FileName_TemplateOnly = "{@jobid}", FileName_NoExt = "u",
					Headers = new List<Tuple<string, string>> { Tuple.Create("Authorization", "Bearer t"), Tuple.Create("X-Tag", "fax") } },
				new BoxDeliveryDestination { DeliveryType = DeliveryMethodType.Http_BoxUpload_, DeliveryContentType = DeliveryType.Pdf, BoxFolderId = "1001", FileName_TemplateOnly = "{@jobid}", FileName_Final = "fax.pdf" }
			};
			foreach (BaseDeliveryDestination d in sent)
				Assert.True(ProfileInterface.PutDeliveryDestination(U, P, Line, d).Result);

			// Destinations come back in the order they were put.
			List<BaseDeliveryDestination> back = ProfileInterface.GetDeliveryDestinations(U, P, Line).Result;
			Assert.Equal(sent.Count, back.Count);
			for (int i = 0; i < sent.Count; i++)
			{
				// The service assigns each Id; copying it into the sent object makes the JSON
				// comparison check every other field.
				Assert.NotEqual(Guid.Empty, back[i].Id);
				sent[i].Id = back[i].Id;
				Assert.Equal(JsonConvert.SerializeObject(sent[i]), JsonConvert.SerializeObject(back[i]));
			}

			// Deletes the third destination, the webhook one.
			Assert.True(ProfileInterface.DeleteDeliveryDestination(U, P, Line, back[2].Id).Result);
			Assert.DoesNotContain(ProfileInterface.GetDeliveryDestinations(U, P, Line).Result, d => d.Id == back[2].Id);
			// A second delete of the same id fails.
			Assert.False(ProfileInterface.DeleteDeliveryDestination(U, P, Line, back[2].Id).Success);
		}

		[Fact]
		public void PutDeliveryDestination_WithoutDestination_IsRefusedBeforeSending()
		{
			// The null check happens before any request, giving this exact message.
			var refused = ProfileInterface.PutDeliveryDestination(U, P, Line, null);
			Assert.Equal("Missing DeliveryDestination", refused.ErrorString);
			// A wrong password gives -1 as the count's Result rather than throwing.
			Assert.Equal(-1, ProfileInterface.GetProductCount(U, "wrong").Result);
		}

		[Fact]
		public void BoxDotComCredentials()
		{
			var cred = new BoxDotComCred { ClientId = "standin-box-client", ClientSecret = "standin-box-secret", EnterpriseId = "500100" };
			// Before credentials are stored, the check is false and the folder listing fails.
			Assert.False(ProfileInterface.HasBoxDotComCred(U, P).Result);
			Assert.False(ProfileInterface.GetBoxDotComFolders(U, P, Account).Success);
			// The set call returns the stored credentials.
			Assert.Equal("500100", ProfileInterface.SetBoxDotComCred(U, P, cred, Account).Result.EnterpriseId);
			// The check with an account and without one both see the stored credentials.
			Assert.True(ProfileInterface.HasBoxDotComCred(U, P, Account).Result);
			Assert.Equal("standin-box-secret", ProfileInterface.GetBoxDotComCred(U, P).Result.ClientSecret);
			// Without a credentials argument the stored ones are tested; with one, the given ones
			// are, so the wrong secret fails.
			Assert.True(ProfileInterface.TestBoxDotComCred(U, P).Result);
			cred.ClientSecret = "wrong";
			Assert.False(ProfileInterface.TestBoxDotComCred(U, P, cred).Result);

			var folders = ProfileInterface.GetBoxDotComFolders(U, P, Account).Result;
			// The folder named Faxes sits at the root, whose parent id is "0".
			Assert.Equal("0", folders.Single(f => f.Name == "Faxes").ParentFolderId);
			Assert.True(ProfileInterface.DeleteBoxDotComCred(U, P, Account).Result);
			Assert.False(ProfileInterface.HasBoxDotComCred(U, P).Result);
		}

		[Fact]
		public void Categories()
		{
			// With every filter off and no group name all four system categories come back; the
			// second and fourth flags narrow them to Invoice, and the group name "Medical" to
			// Referral.
			Assert.Equal(4, ProfileInterface.GetSystemCategories(U, P, false, false, false, false, null).Result.Count);
			Assert.Equal(new[] { "Invoice" }, ProfileInterface.GetSystemCategories(U, P, false, true, false, true, null).Result.Select(c => c.Name));
			Assert.Equal(new[] { "Referral" }, ProfileInterface.GetSystemCategories(U, P, false, false, false, false, "Medical").Result.Select(c => c.Name));

			// Reads the plan id from config so the enabled-time call is asked about the line's
			// plan.
			Guid plan = ProfileInterface.GetAccountFaxConsoleConfig(U, P, Account).Result.ProductConfigs.Single(c => c.ProductId == Line).PlanId;
			Assert.False(ProfileInterface.HasCategoriesEnabled(U, P, Account).Result);
			// Until categories are enabled there is no enabled time, so the call fails.
			Assert.False(ProfileInterface.GetCategoriesEnabledUtc(U, P, Account, plan).Success);
			// Taken before the click; the range check allows one second either side.
			DateTime before = DateTime.UtcNow;
			Assert.True(ProfileInterface.EnableButtonClicked(U, P, Account).Result);
			// The API-key form sees the same account state.
			Assert.True(ProfileInterface.HasCategoriesEnabled("alice-api-key-0001", Account).Result);
			Assert.InRange(ProfileInterface.GetCategoriesEnabledUtc(U, P, Account, plan).Result, before.AddSeconds(-1), DateTime.UtcNow.AddSeconds(1));

			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
			using (var bmp = new Bitmap(16, 16))
				bmp.Save(file, ImageFormat.Png);
			// A fax of its own on Line, so the categories are added to a job this test owns.
			var sent = FaxInterface.SendFax(U, P, Line, new List<string> { "+15550100200" }, new List<string> { file }, "", "", null, "Fine", "", "", "", "", "", new List<string> { "" });
			File.Delete(file);
			var fax = new List<IFaxId> { new FaxDesc { Id = new Guid(sent.Result) } };
			// A fresh Guid keeps the custom category apart from any seeded one.
			var custom = new List<FaxCategory> { new FaxCategory { Id = Guid.NewGuid(), Name = "Orders", TagText = "ORDER" } };

			// Adding the custom category to the fax also makes it available on the line.
			Assert.True(ProfileInterface.AddCategories(U, P, custom, fax).Result);
			Assert.Contains(ProfileInterface.GetAllAvailableCategories(U, P, Account, Line).Result, c => c.Id == custom[0].Id && c.Name == "Orders");
			Assert.True(ProfileInterface.RemoveCategories(U, P, custom, fax).Result);
			// A second removal fails, and the error names the missing category.
			Assert.Contains("has no category Orders", ProfileInterface.RemoveCategories(U, P, custom, fax).ErrorString);
			Assert.DoesNotContain(ProfileInterface.GetAllAvailableCategories(U, P).Result, c => c.Id == custom[0].Id);
			// The second login may not add categories to this fax.
			Assert.False(ProfileInterface.AddCategories("bob", "bob-pass", custom, fax).Success);
		}

		[Fact]
		public void CallbacksAndMessages()
		{
			var callback = new FaxCallback { CallbackUrl = "http://127.0.0.1/done", HttpMethod = "post" };
			Assert.True(ProfileInterface.SetOutboundCompleteCallbacks(U, P, Line, new List<FaxCallback> { callback }).Result);
			FaxCallback back = ProfileInterface.GetOutboundCompleteCallbacks(U, P, Line).Result.Single();
			// The method string comes back exactly as sent, lower case included.
			Assert.Equal(new[] { "http://127.0.0.1/done", "post" }, new[] { back.CallbackUrl, back.HttpMethod });

			// Creates a message on Line so the read and update calls have one to act on.
			Assert.True(ProfileInterface.Test_CreateCustomerMessage(U, P, "Maintenance", "Down at 2am", "<b>Down</b> at 2am", MessageState.UnRead, MessagePriority.High, "Product", Line).Result);
			CustomerMessage message = ProfileInterface.GetCustomerMessages(U, P, Line).Result.Single();
			Assert.Equal(new[] { "Maintenance", "Down at 2am", "<b>Down</b> at 2am" }, new[] { message.Subject, message.TextContent, message.HtmlContent });
			Assert.Equal(MessagePriority.High, message.MessagePriority);
			// Without a product filter the account's messages are listed; there is still just one.
			Assert.Single(ProfileInterface.GetCustomerMessages(U, P).Result);

			Assert.True(ProfileInterface.UpdateCustomerMessage(U, P, new List<CustomerMessage> { message }, MessageState.Read).Result);
			Assert.Equal(MessageState.Read, ProfileInterface.GetCustomerMessages(U, P, Line).Result.Single().MessageState);
			// A message set to Deleted drops out of the list.
			Assert.True(ProfileInterface.UpdateCustomerMessage(U, P, new List<CustomerMessage> { message }, MessageState.Deleted).Result);
			Assert.Empty(ProfileInterface.GetCustomerMessages(U, P, Line).Result);
		}
	}
}
