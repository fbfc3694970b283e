/*
 * Records whether one named service on a given machine and node was running at the UTC time it was
 * last checked, with a status detail.
 */
using System;

namespace SELVILOR.SDK.Models
{
    [Serializable]
    public class OrchestrateServiceStatusAlert
    {

        public string MachineName { get; set; }
        public string NodeName { get; set; }

        public string ServiceName { get; set; }
        public bool IsRunning { get; set; }
        public DateTime LastCheckedUTC { get; set; }
        public string StatusDetail { get; set; }

    }
}
