/*
 * Checks FaxInterface's calls against the fixture's service with the logins alice and bob: ping,
 * sign-in by password or API key, login, product and contact reads, conversion to fax TIFF, and
 * sending. Png draws images whose left half is black and right half white, so a converted page can
 * be checked by its pixels. Convert asks for Fine TIFF as alice. Send sends from the F2E product,
 * and only the numbers and files vary between tests.
 */
using System;
using BitMiracle.LibTiff.Classic;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using SELVILOR.SDK.Fax;
using SELVILOR.SDK.Models;
using Tests.Support;
using Xunit;

namespace Tests.Sdk
{
	/// <summary>The SDK's fax jobs through FaxInterface against the stand-in (its data: stubs/FaxApi/data.json).</summary>
	[Collection("FaxApi")]
	public class FaxInterfaceTests
	{
		static readonly Guid Line = new Guid("b1000000-0000-4000-8000-000000000001"), F2E = new Guid("b1000000-0000-4000-8000-000000000002");

		static byte[] Png(int width, int height)
		{
			using (var bmp = new Bitmap(width, height))
			using (var ms = new MemoryStream())
			{
				using (Graphics g = Graphics.FromImage(bmp))
				{
					g.Clear(Color.White);
					// For a 400-pixel-wide image, columns 0 to 199 are black.
					g.FillRectangle(Brushes.Black, 0, 0, width / 2, height);
				}
				bmp.Save(ms, ImageFormat.Png);
				return ms.ToArray();
			}
		}

		static ApiResult<FaxFileInfo> Convert(string name, byte[] contents) =>
			FaxInterface.ConvertToFaxDocument("alice", "alice-pass", new FileDetail { Filename = name, FileContents = contents }, "Fine", FileFormat.Tiff);

		[Fact]
		public void Ping_AnswersTheTextSent()
		{
			Assert.Equal("ping 42", FaxInterface.Ping("ping 42").Result);
		}

		[Fact]
		public void Authenticate_UserAndPassword_GivesASessionToken()
		{
			var result = FaxInterface.Authenticate("alice", "alice-pass");
			Assert.True(result.Success, result.ErrorString);
			Assert.NotEmpty(result.Result);
			// The token from Authenticate is accepted as GetLoginInfo's first argument.
			Assert.True(FaxInterface.GetLoginInfo(result.Result, "password").Success);
		}

		[Fact]
		public void Authenticate_WithProduct_NeedsARightToIt()
		{
			Assert.True(FaxInterface.Authenticate("alice", "alice-pass", Line).Success);
			// bob has no right to the Line product, so signing in for it fails.
			var refused = FaxInterface.Authenticate("bob", "bob-pass", Line);
			Assert.False(refused.Success);
			Assert.Contains("no right", refused.ErrorString);
		}

		[Fact]
		public void Authenticate_ApiKey()
		{
			Assert.True(FaxInterface.Authenticate("alice-api-key-0001", F2E).Success);
			Assert.False(FaxInterface.Authenticate("no-such-key").Success);
		}

		[Fact]
		public void Authenticate_WrongPassword_IsRefused()
		{
			var result = FaxInterface.Authenticate("alice", "bob-pass");
			Assert.False(result.Success);
			Assert.Equal("Wrong password.", result.ErrorString);
		}

		[Fact]
		public void GetLoginInfoAndUserProfile_OfTheSignedInLogin()
		{
			LoginInfo login = FaxInterface.GetLoginInfo("bob", "bob-pass").Result;
			Assert.Equal("bob", login.UserName);
			// bob holds a single right, and it is to F2E.
			Assert.Equal(F2E, login.AclList.Single().EntityId);
			Assert.Equal("Baker", FaxInterface.GetUserProfile("bob", "bob-pass", F2E).Result.LastName);
		}

		[Fact]
		public void ProductsAndAccount()
		{
			// Only the products the login has a right to.
			Assert.Equal(new[] { "Fax Line", "Fax to Email" }, FaxInterface.GetProductList("alice", "alice-pass").Result.Select(p => p.Name));
			Assert.Equal(new[] { "Fax to Email" }, FaxInterface.GetProductList("bob", "bob-pass").Result.Select(p => p.Name));
			Product f2e = FaxInterface.GetF2EProductDetail("bob", "bob-pass", F2E).Result;
			Assert.Equal(ProductType.FaxToEmail, f2e.ProductType);
			Assert.Equal("STAND-IN F2E", f2e.OutboundCSID);
			// Asking for F2E detail on the Line product fails.
			Assert.False(FaxInterface.GetF2EProductDetail("alice", "alice-pass", Line).Success);
			Assert.Equal("Stand-in Account", FaxInterface.GetAccountInfo("bob", "bob-pass").Result.Name);
		}

		[Fact]
		public void Contacts_ForAProductAndAll()
		{
			// Global ones, Public ones of the product, the login's Private ones.
			var forLine = FaxInterface.GetContactList("alice", "alice-pass", Line).Result.Select(c => c.FirstName);
			Assert.Equal(new[] { "Head", "Support", "Carol" }, forLine);
			var all = FaxInterface.GetAllContactList("bob", "bob-pass").Result.Select(c => c.FirstName);
			Assert.Equal(new[] { "Head", "Sales", "Dave" }, all);
		}

		[Fact]
		public void ConvertToFaxDocument_Image_GivesBlackAndWhiteFinePages()
		{
			// A 400x204 image with no resolution set is read at 96 dpi, which is 4.17 by 2.125
			// inches.
			var result = Convert("square.png", Png(400, 204));
			Assert.True(result.Success, result.ErrorString);
			Assert.Equal(1, result.Result.PageCount);
			byte[] tiff = result.Result.FaxFiles.Single().FileContents;
			// A fax page like a PDF's: 1 bit, G4, at 204x196 dpi, the image's size at its resolution (none given: 96 dpi).
			using (Tiff t = Tiff.ClientOpen("page", "r", new MemoryStream(tiff), new TiffStream()))
				Assert.Equal(new[] { 1, (int)Compression.CCITTFAX4 }, new[] { t.GetField(TiffTag.BITSPERSAMPLE)[0].ToInt(), t.GetField(TiffTag.COMPRESSION)[0].ToInt() });
			using (var page = new Bitmap(new MemoryStream(tiff)))
			{
				// At 204x196 dpi the width is 400/96*204 = 850 and the height is 204/96*196 =
				// 416.5, which comes out as 416.
				Assert.Equal(new Size(850, 416), page.Size);
				Assert.Equal(new[] { 204, 196 }, new[] { (int)page.HorizontalResolution, (int)page.VerticalResolution });
				// Page column 200 maps back to about source column 94, in the black half; column
				// 600 maps to about 282, in the white half.
				Assert.Equal(Color.Black.ToArgb(), page.GetPixel(200, 200).ToArgb());
				Assert.Equal(Color.White.ToArgb(), page.GetPixel(600, 200).ToArgb());
			}
		}

		[Fact]
		public void ConvertToFaxDocument_Pdf_GivesOnePagePerPdfPage()
		{
			string pdf = Path.GetTempFileName();
			// gs writes one blank page per showpage, three in all, to a temp PDF.
			Process.Start(new ProcessStartInfo("gs", "-q -dBATCH -dNOPAUSE -sDEVICE=pdfwrite -o " + pdf + " -c showpage showpage showpage") { UseShellExecute = false }).WaitForExit();
			var result = Convert("three.pdf", File.ReadAllBytes(pdf));
			File.Delete(pdf);
			Assert.True(result.Success, result.ErrorString);
			Assert.Equal(3, result.Result.PageCount);
			// The third page also keeps the fine vertical resolution of 196 dpi.
			using (var page = Image.FromStream(new MemoryStream(result.Result.FaxFiles[2].FileContents)))
				Assert.Equal(196, (int)page.VerticalResolution);
		}

		[Fact]
		public void ConvertToFaxDocument_OtherType_IsRefused()
		{
			// Contents under a .txt name are refused, and the error names the extension.
			var result = Convert("notes.txt", new byte[] { 65, 66 });
			Assert.False(result.Success);
			Assert.Contains(".txt", result.ErrorString);
		}

		ApiResult<string> Send(List<string> numbers, List<string> files) =>
			FaxInterface.SendFax("alice", "alice-pass", F2E, numbers, files, "CSID", "+15550100002", null, "Fine", "job", "", "", "", "", new List<string> { "Ann", "Ben" });

		[Fact]
		public void SendFax_RecordsTheJob()
		{
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
			File.WriteAllBytes(file, Png(100, 100));
			// Numbers written in mixed formats and the same file given twice are accepted; the
			// result is a job id that parses as a Guid.
			var result = Send(new List<string> { "+1 555 0100 200", "(555) 0100-201" }, new List<string> { file, file });
			File.Delete(file);
			Assert.True(result.Success, result.ErrorString);
			Assert.True(Guid.TryParse(result.Result, out _));
		}

		[Fact]
		public void SendFax_WithoutNumberOrFile_IsRefused()
		{
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
			File.WriteAllBytes(file, Png(10, 10));
			// Each refusal is told apart by its message: no number, no file, then a number that is
			// too short.
			Assert.Equal("No fax number was given.", Send(new List<string>(), new List<string> { file }).ErrorString);
			Assert.Equal("No file was sent.", Send(new List<string> { "+15550100200" }, new List<string>()).ErrorString);
			Assert.StartsWith("Invalid fax number", Send(new List<string> { "12" }, new List<string> { file }).ErrorString);
			File.Delete(file);
		}
	}
}
