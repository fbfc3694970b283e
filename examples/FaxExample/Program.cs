// Example of the SDK's fax interface: signs in, lists the account's products and converts a document into fax pages.
// Usage: mono FaxExample.exe <service address, e.g. http://127.0.0.1:8765> <username> <password> <file>
using System;
using System.IO;
using SELVILOR.SDK.Fax;
using SELVILOR.SDK.Models;

namespace FaxExample
{
	static class Program
	{
		static int Main(string[] args)
		{
			// Exactly four arguments are required. Any other count prints the usage line and exits
			// with code 2, which is distinct from the code 1 used when a call fails.
			if (args.Length != 4)
			{
				Console.WriteLine("Usage: FaxExample.exe <service address> <username> <password> <file>");
				return 2;
			}
			// The credentials are passed again with every later call, not only to Authenticate.
			string user = args[1], pass = args[2];
			FaxInterface.RestUrlTemplate = args[0].TrimEnd('/') + "/REST/{0}/json";

			ApiResult<string> signIn = FaxInterface.Authenticate(user, pass);
			Console.WriteLine("Sign in: " + (signIn.Success ? "session " + signIn.Result : signIn.ErrorString));
			if (!signIn.Success)
				return 1;

			foreach (Product p in FaxInterface.GetProductList(user, pass).Result)
				Console.WriteLine("Product: " + p.Name + " (" + p.ProductType + "), fax number " + p.FaxNumber + ", id " + p.Id);

			// The whole file is read into memory, and only Filename and FileContents are set on
			// the FileDetail.
			var file = new FileDetail { Filename = Path.GetFileName(args[3]), FileContents = File.ReadAllBytes(args[3]) };
			ApiResult<FaxFileInfo> fax = FaxInterface.ConvertToFaxDocument(user, pass, file, "Fine", FileFormat.Tiff);
			if (!fax.Success)
			{
				Console.WriteLine("Convert " + file.Filename + ": " + fax.ErrorString);
				return 1;
			}
			Console.WriteLine("Convert " + file.Filename + ": " + fax.Result.PageCount + " " + fax.Result.FileFormat + " page(s)");
			foreach (FileDetail page in fax.Result.FaxFiles)
				Console.WriteLine("  " + page.Filename + ": " + page.FileContents.Length + " bytes");
			// The program exits with code 0 only when both sign-in and conversion succeeded.
			return 0;
		}
	}
}
