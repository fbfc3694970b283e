/*
 * Reads and writes the app's persisted settings through Properties.Settings. The login name,
 * password and product id are kept encrypted in Setting1 to Setting3 and are decrypted on read.
 * Every getter falls back to a default ("None", Guid.Empty, false, "json" or a built-in endpoint)
 * when reading fails, and the string ones also do so when the value is empty. Writes go through
 * SaveAllSettings, where null means keep the stored value, and end with a Save.
 */
using System;
using SELVILOR.SDK.Common;

namespace SELVILOR.Printer
{
	public class AppSettings
	{
		#region Properties (User)

		public string User
		{
			get
			{
				try
				{
					if (string.IsNullOrEmpty(Properties.Settings.Default.Setting1))
					{
						return "None";
					}
					return Properties.Settings.Default.Setting1.DecryptString().ToInsecureString();
				}
				catch
				{
					return "None";
				}
			}
		}

		public string Pass
		{
			get
			{
				try
				{
					if (string.IsNullOrEmpty(Properties.Settings.Default.Setting2))
					{
						return "None";
					}
					return Properties.Settings.Default.Setting2.DecryptString().ToInsecureString();
				}
				catch
				{
					return "None";
				}
			}
		}

		public Guid ProdId
		{
			get
			{
				try
				{
					if (string.IsNullOrEmpty(Properties.Settings.Default.Setting3))
					{
						return Guid.Empty;
					}
					// The decrypted text must parse as a Guid; a value that does not parse throws
					// and is caught, which gives Guid.Empty.
					return new Guid(Properties.Settings.Default.Setting3.DecryptString().ToInsecureString());
				}
				catch
				{
					return Guid.Empty;
				}
			}
		}

		#endregion


		#region Properties (Internal Settings)

		public bool Debug
		{
			get
			{
				try
				{
					return Properties.Settings.Default.Debug;
				}
				catch
				{
					return false;
				}
			}
		}

		public bool AllowSaveTiff
		{
			get
			{
				try
				{
					return Properties.Settings.Default.AllowSaveTiff;
				}
				catch
				{
					return false;
				}
			}
		}

		public bool DeleteFiles
		{
			get
			{
				try
				{
					return Properties.Settings.Default.DeleteFiles;
				}
				catch
				{
					return false;
				}
			}
		}

		public string APIEncoding
		{
			get
			{
				try
				{
					if (string.IsNullOrEmpty(Properties.Settings.Default.APIEncoding))
					{
						return "json";
					}
					return Properties.Settings.Default.APIEncoding;
				}
				catch
				{
					return "json";
				}
			}
		}

		public string APIEndpoint
		{
			get
			{
				try
				{
					if(string.IsNullOrEmpty(Properties.Settings.Default.APIEndpoint))
					{
						return "https://api.faxservice.example";
					}
					return Properties.Settings.Default.APIEndpoint;
				}
				catch
				{
					return "https://api.faxservice.example";
				}
			}
		}

		#endregion


		#region Methods

		public void SaveAllSettings(string user, string pass, Guid? prodId, bool? debug, bool? allowSaveTiff, bool? deleteFiles, string endpoint, string encoding)
		{
			//Login Settings
			if (user == null)
			{
				//Do nothing
			}
			else if (user.Trim() == "" || user.ToLower() == "none")
			{
				// A blank name or "none" in any case erases the stored value, so the User getter
				// then returns "None".
				Properties.Settings.Default.Setting1 = null;
			}
			else
			{
				Properties.Settings.Default.Setting1 = user.ToSecureString().EncryptString();
			}

			if (pass == null)
			{
				//Do nothing
			}
			else if (pass.Trim() == "" || pass.ToLower() == "none")
			{
				Properties.Settings.Default.Setting2 = null;
			}
			else
			{
				Properties.Settings.Default.Setting2 = pass.ToSecureString().EncryptString();
			}

			if (prodId == null)
			{
				//Do nothing
			}
			else if (prodId == Guid.Empty)
			{
				Properties.Settings.Default.Setting3 = null;
			}
			else
			{
				// For a Guid? holding a value, ToString gives the Guid's text, which the ProdId
				// getter parses back after decryption.
				Properties.Settings.Default.Setting3 = prodId.ToString().ToSecureString().EncryptString();
			}

			if (debug != null)
			{
				Properties.Settings.Default.Debug = (bool)debug;
			}

			if (allowSaveTiff != null)
			{
				Properties.Settings.Default.AllowSaveTiff = (bool)allowSaveTiff;
			}

			if (deleteFiles != null)
			{
				Properties.Settings.Default.DeleteFiles = (bool)deleteFiles;
			}

			// A blank or whitespace-only encoding or endpoint leaves the stored value unchanged,
			// so these two cannot be cleared here; non-blank values are stored trimmed.
			if (!string.IsNullOrEmpty(encoding) && !string.IsNullOrEmpty(encoding.Trim()))
			{
				Properties.Settings.Default.APIEncoding = encoding.Trim();
			}

			if (!string.IsNullOrEmpty(endpoint) && !string.IsNullOrEmpty(endpoint.Trim()))
			{
				Properties.Settings.Default.APIEndpoint = endpoint.Trim();
			}

			// Persists all the assignments above in one write; without it the changes would last
			// only for this run.
			Properties.Settings.Default.Save();
		}


		//Handles changing the user settings
		public void SaveUserSettings(string user, string pass, Guid? prodId)
		{
			// Passes null for every advanced setting, and SaveAllSettings leaves all of those
			// untouched.
			SaveAllSettings(user, pass, prodId, null, null, null, null, null);
		}

		//Handles changing the advanced settings
		public void SaveAdvancedSettings(bool? debug, bool? allowSaveTiff, bool? deleteFiles, string endpoint, string encoding)
		{
			SaveAllSettings(null, null, null, debug, allowSaveTiff, deleteFiles, endpoint, encoding);
		}
		#endregion
	}
}
