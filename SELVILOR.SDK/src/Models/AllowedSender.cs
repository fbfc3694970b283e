/*
 * Wraps a GenericItem of type "FFSender" and exposes its string entries as typed properties, so
 * every getter parses and every setter writes a string back into that same item. The public
 * constructor seeds every key with a default. The internal one wraps an existing item without
 * copying, and SenderReceiverExtensionMethods.ToGenericItem hands that same item back out.
 */
using System;
using Newtonsoft.Json;

namespace SELVILOR.SDK.Models
{
    public class AllowedSender
    {
        internal Internal.GenericItem item = null;

		public AllowedSender()
		{
            this.item = new Internal.GenericItem();
			item.ItemTypeName = "FFSender";
			item["Id"] = Guid.NewGuid().ToString();
			item["ProdId"] = Guid.Empty.ToString();
			item["EmailAddress"] = "";
			item["SendFeedback"] = true.ToString();
			item["AutoReportOption"] = AutoReportOption.None.ToString();
			item["ReportType"] = ReportType.Detail.ToString();
		}

        internal AllowedSender(Models.Internal.GenericItem item)
		{
			this.item = item;
		}
		public Guid Id 
		{
			get
			{
				// new Guid(string) throws FormatException if the stored text is not a Guid.
				return new Guid(item["Id"]);
			}

			set 
			{
				item["Id"] = value.ToString();
			}
		}

		public Guid ProductId
		{
			get
			{
				return new Guid(item["ProdId"]);
			}

			set
			{
				item["ProdId"] = value.ToString();
			}
		}

		public string EmailAddress
		{
			get
			{
				return item["EmailAddress"];
			}

			set
			{
				item["EmailAddress"] = value;
			}
		}

		public bool SendFeedback
		{
			get
			{
				// Convert.ToBoolean accepts "True" or "False" in any case, which is the form
				// bool.ToString writes, and returns false for null.
				return Convert.ToBoolean(item["SendFeedback"]);
			}

			set
			{
				item["SendFeedback"] = value.ToString();
			}
		}

		public ReportType ReportType
		{
			get
			{
				return (ReportType)Enum.Parse(typeof(ReportType), item["ReportType", "Detail"], true);
			}

			set
			{
				item["ReportType"] = value.ToString();
			}
		}

		public AutoReportOption AutoReportOption
		{
			get
			{
				return (AutoReportOption)Enum.Parse(typeof(AutoReportOption), item["AutoReportOption", "None"], true);
			}

			set
			{
				item["AutoReportOption"] = value.ToString();
			}
		}

	}
}
