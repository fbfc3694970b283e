/*
 * Static wrapper over the fax SDK calls the printer app needs: it points the SDK at the configured
 * REST endpoint, checks reachability and credentials, converts local files into fax documents and
 * sends faxes. Credentials, product and quality come from AppState, and each call logs its outcome
 * to the debug window.
 */
using System;
using System.Collections.Generic;
using System.IO;

using System.Drawing.Imaging;

using SELVILOR.SDK.Fax;
using SELVILOR.SDK.Mgt;
using SELVILOR.SDK.Models;


namespace SELVILOR.Printer
{
	public static class ApiHelper
	{
		//Ctor
		static ApiHelper()
		{
			//Set up the SDK
			FaxInterface.RestUrlTemplate = AppState.RestUrlTemplate;
			ContactInterface.RestUrlTemplate = AppState.RestUrlTemplate;
		}


		/// <summary>
		/// The SDK keeps the template string it was given, so changing AppState.APIEndpoint alone
		/// would not redirect calls; this reassigns both interfaces from the recomputed
		/// AppState.RestUrlTemplate.
		/// </summary>
		public static void ResetEndpoint(string newEp)
		{
			AppState.APIEndpoint = newEp;
			//Change the SDK
			FaxInterface.RestUrlTemplate = AppState.RestUrlTemplate;
			ContactInterface.RestUrlTemplate = AppState.RestUrlTemplate;
		}

		#region Public Funcs

		//APIHelper::Ping
		public static ApiResult<string> Ping(string pingStr)
		{
			ApiResult<string> result = null;
			// Exceptions from the SDK become a failed result carrying the exception message, so
			// the caller sees a failure instead of an exception.
			try
			{
				result = FaxInterface.Ping(pingStr);
			}
			catch (Exception ex)
			{
				result = new ApiResult<string>(false, ex.Message);
			}

			if (result.Success)
			{
				AppState.Debug_WriteLine("ApiHelper.Ping() returned: success.");
			}
			else
			{
				AppState.Debug_WriteLine("ApiHelper.Ping() returned: " + result.ErrorString);
			}

			return result;
		}


		//APIHelper::Authenticate
		public static bool Authenticate(string user, string pass)
		{
			bool retVal = false;

			// The comparison ignores case, so "None", which AppSettings returns when no
			// credentials are stored, is refused without an API call.
			if (user.ToLower() != "none" && pass.ToLower() != "none")
			{
				var result = FaxInterface.Authenticate(user, pass);
				retVal = result.Success;
			}
			else
			{
				retVal = false; // they cant be 'None'
			}

			AppState.Debug_WriteLine("ApiHelper.Authenticate() returned: " + retVal.ToString());

			return retVal;
		}


		//APIHelper::AuthenticateWithProduct
		public static bool AuthenticateWithProduct(string user, string pass, Guid prodId)
		{
			bool retVal = false;

			// An empty product id is also refused; AppSettings returns one when no product is
			// stored or the stored one cannot be read.
			if (user.ToLower() != "none" && pass.ToLower() != "none" && prodId != Guid.Empty)
			{
				var result = FaxInterface.Authenticate(user, pass, prodId);
				retVal = result.Success;
			}
			else
			{
				retVal = false; // they cant be 'None'
			}

			AppState.Debug_WriteLine("ApiHelper.AuthenticateWithProduct() returned: " + retVal.ToString());

			return retVal;
		}


		//APIHelper::LoadLocalFile
		public static Doc LoadLocalFile(Doc doc, FileFormat format = FileFormat.Tiff)
		{
			// Reads the whole source file into memory and has the API convert it with the stored
			// credentials and AppState.FaxQuality. On success it loads the result into the same
			// Doc and writes its files under AppState.TempDirectory; on failure it only sets the
			// status to Failed. The Doc passed in is returned, changed in place.
			AppState.FormInstance_Set_StatusBar(FormName.Main, "Status: Processing " + doc.DocName);

			//Create a FileDetail SDK Model object we can submit to the API for conversion
			FileDetail file = new FileDetail()
			{
				FileContents = File.ReadAllBytes(doc.SourceDocPath),
				Filename = doc.DocName
			};

			//Perform the API Request Conversion
			var faxConversion = FaxInterface.ConvertToFaxDocument(
				AppState.AppAuth.User,
				AppState.AppAuth.Pass,
				file,
				AppState.FaxQuality,
				format
			);

			//If API call was a success...
			if (faxConversion.Success)
			{
				//Load the fax file back into the doc object
				doc.Load(faxConversion.Result, format, DocumentSource.LocalFileSystem);

				//Save the files to a path so we can remove them later if needed
				Doc.ProcessDocFile(doc, AppState.TempDirectory);
			}
			else doc.DocumentStatus = DocumentStatus.Failed;

			AppState.Debug_WriteLine("ApiHelper.LoadLocalFile() returned: " + doc.DocumentStatus.ToString());

			return doc;
		}


		public static ApiResult<string> SendFax(
			List<string> files,
			List<string> numbers,
			List<string> names,
			string jobName = "",
			string header = "",
			string billingCode = "",
			string feedbackEmail = ""
			)
		{
			// Numbers go before files here, the reverse of this method's parameter order.
			// CurrentProduct is read for the outbound CSID and ANI, so the product list must be
			// loaded and ProdId must match one of its entries.
			ApiResult<string> result = FaxInterface.SendFax(
				AppState.AppAuth.User,
				AppState.AppAuth.Pass,
				AppState.AppAuth.ProdId,
				numbers,
				files,
				AppState.AppAuth.CurrentProduct.OutboundCSID,
				AppState.AppAuth.CurrentProduct.OutboundANI,
				null,
				"Fine",
				jobName,
				header,
				billingCode,
				feedbackEmail,
				"",
				names
				);

			if (result.Success)
			{
				AppState.Debug_WriteLine("ApiHelper.SendFax() returned: success.");
			}
			else
			{
				AppState.Debug_WriteLine("ApiHelper.SendFax() returned: " + result.ErrorString);
			}

			return result;
		}

		#endregion
	}
}
