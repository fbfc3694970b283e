/*
 * Holds the session's credentials and selected product, compares them with the saved settings and
 * runs the startup sequence against the fax API. StartupProcessing pings the API, authenticates
 * the user, checks the product, loads the login info and then hands off to LoadAndSelectProduct,
 * which fills AllProducts and picks a product. CurrentProduct is looked up from AllProducts by
 * ProdId on each read, so it is null until the list is loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

//SDK's
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Fax;
using SELVILOR.SDK.Models;


namespace SELVILOR.Printer
{
	public class AppAuth
	{
		public string User { get; set; }
		public string Pass { get; set; }
		public Guid ProdId { get; set; }

		public bool IsUsernameValid
		{
			get
			{
				// Whitespace-only names and "none" in any case count as invalid; for example "   "
				// trims to empty and fails.
				return !string.IsNullOrEmpty(User) && !string.IsNullOrEmpty(User.Trim()) && User.ToLower() != "none";
			}
		}

		public bool IsPasswordValid
		{
			get
			{
				return !string.IsNullOrEmpty(Pass) && !string.IsNullOrEmpty(Pass.Trim()) && Pass.ToLower() != "none";
			}
		}

		public bool IsUserRemembered
		{
			get
			{
				// True only when both values are valid and exactly equal, case included, to the
				// ones saved in AppSettings.
				if (IsUsernameValid && IsPasswordValid && User == AppState.AppSettings.User && Pass == AppState.AppSettings.Pass)
				{
					return true;
				}
				else return false;
			}
		}

		public bool IsProdRemembered
		{
			get
			{
				return ProdId != Guid.Empty && ProdId == AppState.AppSettings.ProdId;
			}
		}


		public bool ApiFailed { get; set; } = false;

		public bool IsAuthenticated { get; private set; } = false;

		public LoginInfo CurrentUser { get; private set; } = null;

		public Product CurrentProduct
		{
			get
			{
				Product p;
				// If AllProducts is still null, FirstOrDefault throws and the catch turns that
				// into null.
				try
				{
					p = AllProducts.FirstOrDefault(i => i.Id == ProdId);
				}
				catch
				{
					p = null;
				}

				return p;
			}
		}


		public List<Product> AllProducts { get; private set; } = null;


		public void Logout()
		{
			// Replaces the shared instance with a blank one instead of clearing this object; the
			// new instance has no credentials, not even the saved ones.
			AppState.AppAuth = new AppAuth();
		}


		public bool StartupProcessing()
		{
			AppState.Debug_WriteLine("AppAuth.StartupChecks() started...");

			AppState.FormInstance_Set_StatusBar(FormName.Main, "Status: Checking API...");
			var pingResult = ApiHelper.Ping("Startup Ping");
			if (pingResult.Success)
			{
				AppState.Debug_WriteLine("...API is ok...");
				AppState.FormInstance_Set_StatusBar(FormName.Main, "Status: API is ok.");
				ApiFailed = false;
			}
			else
			{
				AppState.Debug_WriteLine("...Api Failed...");
				AppState.FormInstance_Set_StatusBar(FormName.Main, "Status: API is NOT ok.");
				ApiFailed = true;
				return false;
			}


			AppState.FormInstance_Set_StatusBar(FormName.Main, "Status: Checking Credentials...");
			var authResult = ApiHelper.Authenticate(User, Pass);
			if (authResult)
			{
				AppState.Debug_WriteLine("..." + User + " is authenticated...");
				AppState.FormInstance_Set_StatusBar(FormName.Main, "Status: User is Authenticated.");
				IsAuthenticated = true;
			}
			else
			{
				AppState.Debug_WriteLine("..." + User + " is NOT authenticated...");
				AppState.FormInstance_Set_StatusBar(FormName.Main, "Status: User is invalid.");
				IsAuthenticated = false;
				return false;
			}


			// A product failure does not stop startup: ProdId is cleared, so LoadAndSelectProduct
			// falls back to the first product.
			AppState.FormInstance_Set_StatusBar(FormName.Main, "Status: Checking Product...");
			var authProdResult = ApiHelper.AuthenticateWithProduct(User, Pass, ProdId);
			if (authProdResult)
			{
				AppState.Debug_WriteLine("...Product is ok...");
				AppState.FormInstance_Set_StatusBar(FormName.Main, "Status: Product is valid.");
			}
			else
			{
				AppState.Debug_WriteLine("...product is NOT ok...");
				AppState.FormInstance_Set_StatusBar(FormName.Main, "Status: Product is invalid.");
				ProdId = Guid.Empty;
			}


			// CurrentUser is set only on success; otherwise it keeps its earlier value.
			var userResult = FaxInterface.GetLoginInfo(User, Pass);
			if (userResult.Success)
			{
				CurrentUser = userResult.Result;
			}

			return LoadAndSelectProduct();
		}


		public bool LoadAndSelectProduct()
		{
			var prods = FaxInterface.GetProductList(User, Pass);
			//Update the prod list
			if (prods.Success)
			{
				AllProducts = prods.Result;
			}
			else
			{
				ProdId = Guid.Empty;
				return false;
			}
						

			if (AllProducts.Count == 0)
			{
				ProdId = Guid.Empty;
				return false;
			}
			else
			{
				// When ProdId matches no loaded product, the first product is chosen; for example,
				// a saved id missing from a list of three selects the list's first entry and
				// returns true.
				if (CurrentProduct == null)
				{
					if (AllProducts.Count > 0)
					{
						ProdId = AllProducts[0].Id;
					}
					else
					{
						ProdId = Guid.Empty;
					}
				}

				return CurrentProduct != null;
			}

		}

	}
}
