// Stand-in for the fax service's Fax_* methods that SELVILOR.SDK.Fax.Internal.FaxInterfaceRaw calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Models.Internal;

namespace FaxApi
{
	partial class Service
	{
		object Fax_Ping(Request r) => r["PingString"];

		/// <summary>Answers a session token that later requests may send as Username.</summary>
		object Fax_Authenticate(Request r)
		{
			string token = Guid.NewGuid().ToString("N");
			St.Sessions[token] = SignIn(r);
			return token;
		}

		object Fax_GetLoginInfo(Request r) => SignIn(r).Info;

		object Fax_GetUserProfile(Request r) => SignIn(r).User;

		/// <summary>The products the login has a right to.</summary>
		object Fax_GetProductList(Request r)
		{
			Login login = SignIn(r);
			return St.Products.Where(p => login.HasRight(p.Id)).ToList();
		}

		object Fax_GetAccountInfo(Request r)
		{
			SignIn(r);
			return St.Account;
		}

		object Fax_GetF2EProductDetail(Request r)
		{
			SignIn(r);
			F2EProductItem product = ProductOf(r.Guid("ProductId"));
			if (product.ProductType.ConvertToSdkProdType() != ProductType.FaxToEmail)
				throw new Fail("Not a fax-to-email product: " + product.Name);
			return product;
		}

		object Fax_GetContactList(Request r) => Contacts(SignIn(r), r.Guid("ProductId"));

		object Fax_GetAllContactList(Request r) => Contacts(SignIn(r), null);

		/// <summary>The Global contacts, the Public ones of the product (of each product the login has a right to when none is
		/// given) and the login's own Private ones.</summary>
		List<ContactItem> Contacts(Login login, Guid? productId) => St.Contacts.Where(c =>
			c.Contact.Type == ContactVisibility.Global
			|| c.Contact.Type == ContactVisibility.Public && login.HasRight(c.ProductId.Value) && (productId ?? c.ProductId) == c.ProductId
			|| c.Contact.Type == ContactVisibility.Private && c.Contact.OwnerId == login.Info.Id).Select(c => c.Contact).ToList();

		object Fax_ConvertToFaxDocument(Request r)
		{
			SignIn(r);
			FilePart file = r.Files.FirstOrDefault(f => f.Name == "Files1") ?? throw new Fail("No file was sent.");
			if (!string.Equals(r["FileFormat"], nameof(FileFormat.Tiff), StringComparison.OrdinalIgnoreCase))
				throw new Fail("Unsupported fax file format: " + r["FileFormat"]);
			List<byte[]> pages = FaxConverter.ToFaxPages(file.Filename, file.Contents, r["FaxQuality"]);
			string name = Path.GetFileNameWithoutExtension(file.Filename);
			return new FaxFileInfo
			{
				FileFormat = FileFormat.Tiff,
				PageCount = pages.Count,
				FaxFiles = pages.Select((p, i) => new FileDetail { Filename = name + "_" + (i + 1) + ".tiff", ContentType = "image/tiff", ContentLength = p.Length, FileContents = p }).ToList()
			};
		}

		// Digits with an optional leading + and spacing characters; 7 to 15 digits.
		static readonly Regex FaxNumber = new Regex(@"^\+?[ ()\-.]*(\d[ ()\-.]*){7,15}$");

		/// <summary>Records the job in St.Faxes (its pages counted by converting each file) and answers its id.</summary>
		object Fax_SendFax(Request r)
		{
			Login login = SignIn(r);
			Guid productId = r.Guid("ProductId") ?? throw new Fail("No product was given.");
			List<string> numbers = r.List("FaxNumbers");
			if (numbers.Count == 0)
				throw new Fail("No fax number was given.");
			string invalid = numbers.FirstOrDefault(n => !FaxNumber.IsMatch(n));
			if (invalid != null)
				throw new Fail("Invalid fax number: " + invalid);
			List<FilePart> files = r.Files.Where(f => f.Name.StartsWith("Files")).ToList();
			if (files.Count == 0)
				throw new Fail("No file was sent.");
			var job = new FaxJob
			{
				Id = Guid.NewGuid(),
				ProductId = productId,
				LoginId = login.Info.Id,
				Numbers = numbers,
				Names = r.List("RecipientNames"),
				Files = files,
				PageCount = files.Sum(f => FaxConverter.ToFaxPages(f.Filename, f.Contents, r["FaxQuality"]).Count),
				CreatedUtc = DateTime.UtcNow,
				Direction = Direction.Outbound,
				State = "Queued",
				Csid = r["CSID"],
				Ani = r["ANI"],
				FaxQuality = r["FaxQuality"],
				JobName = r["JobName"],
				Header = r["Header"],
				BillingCode = r["BillingCode"],
				FeedbackEmail = r["FeedbackEmail"]
			};
			St.Faxes.Add(job);
			return job.Id.ToString();
		}
	}
}
