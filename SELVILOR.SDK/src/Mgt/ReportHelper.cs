/*
 * Keeps a static table from report type to a ReportBuilder that holds that report's default
 * parameters, filled once by the static constructor. GetReportRequest finds the builder for a type
 * and asks it for a new ReportRequest. The builder copies its defaults and overwrites any start,
 * end or financial date key with a value computed at that moment. The caller may then edit the
 * request's Parameters and call RunReport, which passes the type, parameters and credentials to
 * ReportInterface.GetReport.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Common;
using SuperCommon;

namespace SELVILOR.SDK.Mgt
{
    /// <summary>
    /// The private table is written only by the static constructor. Dictionary.Add throws on a
    /// repeated key, so each report type may be registered once; a throw there would make the first
    /// use of ReportHelper fail with a TypeInitializationException.
    /// </summary>
    public static class ReportHelper
    {
        //declare internals
        private static Dictionary<HeReportType, ReportBuilder> _reportBuilders = new Dictionary<HeReportType, ReportBuilder>();
        
        //declare keys
        public static readonly string PARAMETER_FINANCIAL_UTC = "FinancialUTC";
        /// <summary>
        /// Of these keys, only START_UTC, END_UTC and FINANCIAL_UTC are recognized by BuildRequest
        /// and given computed dates; the other keys keep the values registered below unless the
        /// caller changes them.
        /// </summary>
        public static readonly string PARAMETER_START_UTC = "ReportStartUtc";
        public static readonly string PARAMETER_END_UTC = "ReportEndUtc";
        public static readonly string PARAMETER_RESELLER_ID = "ResellerId";
        public static readonly string PARAMETER_ACCOUNT_ID = "AccountId";
        public static readonly string PARAMETER_PRODUCT_ID = "ProductId";
        public static readonly string PARAMETER_JOB_ID = "JobId";
        /// <summary>
        /// The field name and the key text differ on purpose here; only the credit statement
        /// registration uses this key.
        /// </summary>
        public static readonly string PARAMETER_PLAN_ID = "AddendumId";

        //initilize 
        static ReportHelper()
        {
            //all default keys/values here
            ReportBuilder builder = new ReportBuilder(HeReportType.ResellerPeriodic_FaxForward_Default_ResellerAccountSummary_, new Dictionary<string, string>() { 
                { PARAMETER_RESELLER_ID, Guid.Empty.ToString() },
                { PARAMETER_START_UTC, "" },
                { PARAMETER_END_UTC, "" },
            });
            // The empty start and end strings never reach a caller, because BuildRequest
            // overwrites any key it finds with a computed date. The id entry is passed on
            // unchanged until the caller sets it in Parameters.
            _reportBuilders.Add(builder.ReportType, builder);

            builder = new ReportBuilder(HeReportType.ResellerPeriodic_FaxForward_Default_ContractExpirationReport_, new Dictionary<string, string>() { 
                { PARAMETER_RESELLER_ID, Guid.Empty.ToString() }                
            });
            _reportBuilders.Add(builder.ReportType, builder);

            builder = new ReportBuilder(HeReportType.ResellerPeriodic_FaxForward_Default_AccountsReceivableReport_, new Dictionary<string, string>() { 
                { PARAMETER_RESELLER_ID, Guid.Empty.ToString() }, 
                { PARAMETER_FINANCIAL_UTC, WfDateTime.ToApiString(DateTime.UtcNow) }                
            });
                // DateTime.UtcNow is read once here, at type initialization, but BuildRequest
                // replaces this entry on every request, so the stored value never goes out of
                // date.
                _reportBuilders.Add(builder.ReportType, builder);

            builder = new ReportBuilder(HeReportType.ResellerPeriodic_FaxForward_Default_FinancialReport_, new Dictionary<string, string>() {   
                { PARAMETER_RESELLER_ID, Guid.Empty.ToString() },
                { PARAMETER_START_UTC, "" },
                { PARAMETER_END_UTC, "" },
            });
            _reportBuilders.Add(builder.ReportType, builder);

            builder = new ReportBuilder(HeReportType.ResellerPeriodic_FaxForward_Default_Statement_, new Dictionary<string, string>() { 
                { PARAMETER_RESELLER_ID, Guid.Empty.ToString() },
                { PARAMETER_START_UTC, "" },
                { PARAMETER_END_UTC, "" },
            });
            _reportBuilders.Add(builder.ReportType, builder);

            builder = new ReportBuilder(HeReportType.ResellerPeriodic_FaxForward_Default_OpenInvoiceReport_, new Dictionary<string, string>() { 
                { PARAMETER_RESELLER_ID, Guid.Empty.ToString() }                
            });
            _reportBuilders.Add(builder.ReportType, builder);

            builder = new ReportBuilder(HeReportType.Customer_General_Default_AccountUserMfaReport_, new Dictionary<string, string>() { 
                { PARAMETER_ACCOUNT_ID, Guid.Empty.ToString() }                
            });
            _reportBuilders.Add(builder.ReportType, builder);

            builder = new ReportBuilder(HeReportType.ProdPeriodic_FaxForward_Default_FTException_, new Dictionary<string, string>() { 
                { PARAMETER_PRODUCT_ID, Guid.Empty.ToString() }, 
                { PARAMETER_START_UTC, "" },
                { PARAMETER_END_UTC, "" },
            });
            _reportBuilders.Add(builder.ReportType, builder);

            builder = new ReportBuilder(HeReportType.ProdPeriodic_FaxForward_Default_FTDetail_, new Dictionary<string, string>() { 
                { PARAMETER_PRODUCT_ID, Guid.Empty.ToString() }, 
                { PARAMETER_START_UTC, "" },
                { PARAMETER_END_UTC, "" },
            });
            _reportBuilders.Add(builder.ReportType, builder);

            builder = new ReportBuilder(HeReportType.AcctPeriodic_FaxForward_Default_AccountSummary_, new Dictionary<string, string>() { 
                { PARAMETER_ACCOUNT_ID, Guid.Empty.ToString() }, 
                { PARAMETER_START_UTC, "" },
                { PARAMETER_END_UTC, "" },
            });
            _reportBuilders.Add(builder.ReportType, builder);

            builder = new ReportBuilder(HeReportType.AcctPeriodic_FaxForward_Default_FinancialReport_, new Dictionary<string, string>() { 
                { PARAMETER_ACCOUNT_ID, Guid.Empty.ToString() }, 
                { PARAMETER_START_UTC, "" },
                { PARAMETER_END_UTC, "" },
            });
            _reportBuilders.Add(builder.ReportType, builder);

            builder = new ReportBuilder(HeReportType.AcctPeriodic_FaxForward_Default_AuditLogDump_, new Dictionary<string, string>() { 
                { PARAMETER_ACCOUNT_ID, Guid.Empty.ToString() }, 
                { PARAMETER_START_UTC, "" },
                { PARAMETER_END_UTC, "" },
            });
            _reportBuilders.Add(builder.ReportType, builder);

            builder = new ReportBuilder(HeReportType.Customer_Accounting_Credit_Statement_, new Dictionary<string, string>() { 
                { PARAMETER_PLAN_ID, Guid.Empty.ToString() }, 
                { PARAMETER_START_UTC, "" },
                { PARAMETER_END_UTC, "" },
            });
            _reportBuilders.Add(builder.ReportType, builder);
        }

        /// <summary>
        /// This method returns a strongly typed ReportRequest containing the specified ReportType and Parameters.
        /// </summary>
        /// <returns>Returns a strongly typed ReportRequest that can be extended and customized before running it.</returns>
        public static ReportRequest GetReportRequest(HeReportType reportType)
        {
            // Report types without a registered builder are rejected here rather than sent to the
            // service with no parameters.
            if(!_reportBuilders.ContainsKey(reportType))
            {
                throw new ArgumentException("Report Type not supported (" + reportType.ToDisplayName());
            }

            // Each call returns a new ReportRequest with its own dictionary, so callers can change
            // parameters without altering the shared defaults.
            ReportRequest result = _reportBuilders[reportType].BuildRequest();
            return result;
        }
    }

    /// <summary>
    /// A strongly typed ReportRequest containing the specified ReportType and Parameters.  
    /// It can also run the report.
    /// </summary>
    public class ReportRequest
    {
        /// <summary>
        /// Public and mutable, so callers can add keys or replace values, such as the id entries,
        /// between GetReportRequest and RunReport.
        /// </summary>
        public Dictionary<string, string> Parameters;
        public HeReportType ReportType;

        internal ReportRequest(HeReportType reportType, Dictionary<string, string> parameters)
        {
            this.ReportType = reportType;
            this.Parameters = parameters;
        }

        /// <summary>
        /// Sends whatever ReportType and Parameters hold at the time of the call, so the same
        /// request can be run again after its parameters are edited.
        /// </summary>
        public ApiResult<List<FileDetail>> RunReport(string username, string password)
        {
            ApiResult<List<FileDetail>> result = ReportInterface.GetReport(username, password, this.ReportType, this.Parameters);
            return result;
        }
    }

    public class ReportBuilder
    {
        public HeReportType ReportType;
        public Dictionary<string, string> RequiredParamaters;

        public ReportBuilder(HeReportType reportType, Dictionary<string, string> requiredParameters)
        {
            this.ReportType = reportType;
            this.RequiredParamaters = requiredParameters;
        }

        public ReportRequest BuildRequest()
        {
            // ToDictionary copies the key/value pairs into a new dictionary. The date keys below
            // are then written into that copy, never into RequiredParamaters, which is the default
            // set shared by every request for this type.
            ReportRequest result = new ReportRequest(this.ReportType, this.RequiredParamaters.ToDictionary(i => i.Key, i => i.Value));
            if (this.RequiredParamaters.ContainsKey(ReportHelper.PARAMETER_START_UTC))
            {
                // Taking .Date after AddDays(-7) gives midnight UTC seven days back. For example,
                // a call at any time on day D sets the start to midnight of D minus 7, and the end
                // set below is midnight of D.
                result.Parameters[ReportHelper.PARAMETER_START_UTC] = WfDateTime.ToApiString(DateTime.UtcNow.AddDays(-7).Date);
            }
            if (this.RequiredParamaters.ContainsKey(ReportHelper.PARAMETER_END_UTC))
            {
                // The default end is midnight UTC today, so the default range is the last seven days.
                result.Parameters[ReportHelper.PARAMETER_END_UTC] = WfDateTime.ToApiString(DateTime.UtcNow.Date);
            }
            if (this.RequiredParamaters.ContainsKey(ReportHelper.PARAMETER_FINANCIAL_UTC))
            {
                // The financial date uses midnight UTC today, the same value as the default end
                // date, so it does not depend on the time of day of the call.
                result.Parameters[ReportHelper.PARAMETER_FINANCIAL_UTC] = WfDateTime.ToApiString(DateTime.UtcNow.Date);
            }
            return result;
        }
    }
}
