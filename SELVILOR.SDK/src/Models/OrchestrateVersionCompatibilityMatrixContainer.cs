using System;
using System.Collections.Generic;
using SELVILOR.SDK.Models.Internal;
namespace SELVILOR.SDK.Models
{
    /// <summary>
    /// Plain data holder for version compatibility.
    /// </summary>
    public class OrchestrateVersionCompatibilityMatrixContainer
    {
        /// <summary>
        /// Used for OrchestrateVersionCompatibilityMatrixContainer
        /// Possible solution to create the container using a version matrix configuration file so anytime there is a new version for a component its changed in code.
        /// </summary>
        public class VersionCompatibility
        {
            /// <summary>
            /// A component, plus the versions of it that count as compatible.
            /// </summary>
            public string ComponentName;
            public List<string> Versions;
        }

        /// <summary>
        /// Used for OrchestrateVersionCompatibilityMatrixContainer
        /// Possible solution to create the container using a version matrix configuration file so anytime there is a new version for a component its changed in code.
        /// </summary>
        public class SoftwareReleaseVersionContainer
        {
            public string ComponentName;
            public string Version;
            /// <summary>
            /// Each entry lists the versions of another component that this release works with.
            /// </summary>
            public List<VersionCompatibility> Dependencies;
            public string WikiUrl;
        }

        /// <summary>
        /// Used for OrchestrateVersionCompatibilityMatrixContainer
        /// Possible solution to create the container using a version matrix configuration file so anytime there is a new version for a component its changed in code.
        /// </summary>
        public class ReportReleaseVersionContainer
        {
            /// <summary>
            /// Reports are identified by their DLL name rather than a component name.
            /// </summary>
            public string DllName;
            public string Version;
            public List<VersionCompatibility> Dependencies;
        }

        /// <summary>
        /// Used for OrchestrateVersionCompatibilityMatrixContainer
        /// Possible solution to create the container using a version matrix configuration file so anytime there is a new version for a component its changed in code.
        /// </summary>
        public class NewestServiceVersionContainer
        {
            /// <summary>
            /// The latest known version of each component, one entry per component.
            /// </summary>
            public string ComponentName;
            public string Version;
        }

        public List<SoftwareReleaseVersionContainer> SoftwareReleaseVersions;
        public List<ReportReleaseVersionContainer> ReportReleaseVersions;
        public List<NewestServiceVersionContainer> NewestServiceVersions;
    }
}
