/*
 * States of a login session, with None = 0 as the default.
 */
namespace SELVILOR.SDK.Common
{
    public enum LoginSessionState
    {
        None = 0,
        Taken = 1,
        PasswordChanged = 2,
        Valid = 3
    }
}
