/*
 * Checks StringHelper's strict NANP number test on six inputs and, for the valid ones, the display
 * form that GetDisplayPhoneNumber builds.
 */
using SELVILOR.SDK.Common;
using Xunit;

namespace Tests.Printer
{
    public class StringHelperTests
    {
        // frmFax adds a typed recipient only when this check passes, and shows its message otherwise.
        [Theory]
        [InlineData("(212) 555-1234", true)]
        [InlineData("+1 212.555.1234", true)]
        [InlineData("112-555-1234", false)]
        [InlineData("212-155-1234", false)]
        [InlineData("212-555-123", false)]
        [InlineData("212-555-CALL", false)]
        public void CheckNpaNxxNumberStrict_FollowsNanpRules(string number, bool valid)
        {
            // Each false row breaks one rule: an area code starting with 1, an exchange starting
            // with 1, nine digits, or letters. Result and a null Exception must agree, and both
            // valid spellings display as the same number.
            var res = StringHelper.CheckNpaNxxNumberStrict(number);
            Assert.Equal(valid, res.Result);
            Assert.Equal(valid, res.Exception == null);
            if (valid) Assert.Equal("+1 (212) 555-1234", StringHelper.GetDisplayPhoneNumber(number, true));
        }
    }
}
