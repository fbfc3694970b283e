/*
 * Recipient address slot, To, Cc or Bcc, numbered 0 to 2.
 */
namespace SELVILOR.SDK.Models
{
    public enum AddrType
    {
        To = 0,
        Cc = 1,
        Bcc = 2
    }
}
