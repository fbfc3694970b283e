using System;
using System.Collections.Generic;
using SELVILOR.SDK.Models.Internal;

namespace SELVILOR.SDK.Models
{
    /// <summary>
    /// ActiveWisejSessionCount - A count of WisejSessions. A WisejSession Represents a users connection to the users session, so that any number of connections (browser tabs) can use it. orchestrate_task engine is responsible for keeping track of what tasks are created for a WisejSessionis
    /// BrowserSessionCount - A count of WisejBrowserSessions (or essentially browser tabs). Each wisej session can have multiple wisejbrowser sessions. In one test, for example, I have 5 WisejSessions and 7 WisejBrowserSessions
    /// ConcurrentUserCount - The number of wisej sessions that have had activity in the last N number of updates (configured at the node level)
    /// </summary>
    [Serializable]
    public class OrchestrateServices
    {
        /// <summary>
        /// Status reported by one orchestrate node, identified by machine and node name.
        /// </summary>
        [Serializable]
        public class OrchestrateInstance
        {
            public string MachineName { get; set; }
            public string NodeName { get; set; }
            public DateTime LastStatusUpdateUtc { get; set; }
            public string Version { get; set; }

            //note the orchestrate instance should handle cached value plugin, but everyone else will have their info directly plugged in

            public DateTime DataSnapshotUtc { get; set; }

            /// <summary>
            /// Peak values for the counters described on the outer class.
            /// </summary>
            public int MaxActiveWisejSessionCount { get; set; }
            public int MaxBrowserSessionCount { get; set; }
            public int MaxConcurrentUserCount { get; set; }

            /// <summary>
            /// Series of samples for each counter. The class does not check that the three arrays
            /// have the same length.
            /// </summary>
            public int[] ActiveWisejSessionCount { get; set; }
            public int[] BrowserSessionCount { get; set; }
            public int[] ConcurrentUserCount { get; set; }
        }
        [Serializable]
        public class CftInstance
        {
            public string MachineName { get; set; }
            public string NodeName { get; set; }
            public DateTime LastStatusUpdateUtc { get; set; }
            public string Version { get; set; }
            public string Type { get; set; }

        }
        public List<CftInstance> CftInstances { get; set; }
        public List<OrchestrateInstance> OrchestrateInstances { get; set; }
        /// <summary>
        /// Database version, compared alongside the component versions reported by each instance.
        /// </summary>
        public string DbVersion { get; set; }
    }
}
