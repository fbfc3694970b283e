/*
 * Declares AppLiscense, whose only member besides its empty constructor is a nested AppLicense
 * data class, so from outside the license type is named AppLiscense.AppLicense.
 */
using System;
using SELVILOR.SDK.Common;

namespace SELVILOR.SDK.Models.Internal
{
    public class AppLiscense
    {
        public AppLiscense() { }

        public class AppLicense
        {
            private string _refEntity = null;
            protected SerializableDictionary<String, Boolean> _appModuleAccess = null;

            public AppLicense()
            {
                // AppName is set to ApplicationName.None explicitly; the other properties keep
                // their type defaults until assigned.
                this.AppName = ApplicationName.None;
            }

            public Guid Id { get; set; }
            public string DisplayName { get; set; }
            public string DisplayDesc { get; set; }
            public string CreatedBy { get; set; }
            public DateTime CreatedUTC { get; set; }
            public string ModifiedBy { get; set; }
            public DateTime ModifiedUTC { get; set; }
            public Guid RefEntityId { get; set; }
            public string RefEntityType { get; set; }
            public string RefEntity { get; set; }
            public ApplicationName AppName { get; set; }

            /// <summary>
            /// Maps string keys to booleans and starts null.
            /// </summary>
            public SerializableDictionary<String, Boolean> AppModuleAccess { get; set; }
        }

    }
 }
