/*
 * How an association was made: None, Ai or User.
 */
namespace SELVILOR.SDK.Models
{
    public enum AssociationMethod
    {
        None = 0,
        Ai = 1,
        User = 2
    }
}
