/*
 * Snapshot of service health. It holds active task and fax counts, a 24-hour alert count, times of
 * internet and database issues, table row counts, per-service metrics identified by machine and
 * node, and extra name/value metrics.
 */
using System;
using System.Collections.Generic;
using SELVILOR.SDK.Models.Internal;

namespace SELVILOR.SDK.Models
{
    [Serializable]
    public class OrchestrateMetrics
    {

        public int ActiveTasks;
        public int ActiveFaxes;
        public int AlertTable24HourCount;

        public List<DateTime> InternetIssues;
        public List<DateTime> DatabaseIssues;

        [Serializable]
        public class TableRowCount
        {
            public string TableName;
            public int RowCount;
        }
        public List<TableRowCount> TableRowCounts;

        public class ServiceMetrics
        {

            public string MachineName;
            public string NodeName;
            public string ServiceName;
            public DateTime DataSnapshotUtc;
            /// <summary>
            /// Free-form name/value pairs, so the set of metrics can differ from one service to
            /// another.
            /// </summary>
            public List<NameValueItem> Metrics;

        }
        public List<ServiceMetrics> Services;
        public List<NameValueItem> AdditionalMetrics;
    }
}
