/*
 * Declares enums shared across the printer app, naming forms, page orientation, view modes,
 * contact filters, status kinds, document sources and states, and zoom direction. It also declares
 * a callback delegate that takes MessageReceivedArgs.
 */
using SELVILOR.SDK.Common;

namespace SELVILOR.Printer {
    public enum FormName {
        Main,
        Fax,
        ContactMgr,
        Debug,
        Settings
    }

    public delegate void MessageReceivedHandler(MessageReceivedArgs args);

    public enum PageOrientation {
        /// <summary>
        /// Starts at 1, so Landscape is 2 and the default value 0 matches no member.
        /// </summary>
        Portrait = 1,
        Landscape
    }
    public enum ViewMode {
        None,
        Read,
        Edit,
        Create,
        Simple,
        Advanced
    }
    public enum ContactFilter {
        Global,
        Public,
        Private,
        All
    }
    public enum StatusType {
        Info,
        Warning,
        Error,
        Working
    }

    public enum DocumentSource {
        None,
        TwoPilots,
        LocalFileSystem
    }

    public enum DocumentStatus {
        None,
        Processing,
        Failed,
        Ready,
        Sent
    }

    public enum WfZoom
    {
        ZoomIn,
        ZoomOut
    }
}
