/*
 * Checks SDK pieces that need no working service: a NavCredential rebuilt from its Hidden token
 * alone must give back every field, and a negative lifetime must make it expired. The PlanType
 * predicates must sort each plan, and calls to a closed loopback port must come back as failed
 * results instead of exceptions. Tests that set the static URL templates join the "FaxInterface"
 * collection, so they do not run alongside one another.
 */
using System;
using SELVILOR.SDK.Common;
using SELVILOR.SDK.Fax;
using SELVILOR.SDK.Mgt;
using SELVILOR.SDK.Mgt.Helpers;
using Xunit;

namespace Tests.Sdk
{
    // FaxInterface.RestUrlTemplate is process-wide; tests that set it share this collection.
    [Collection("FaxInterface")]
    public class SdkCommonTests
    {
        [Fact]
        public void NavCredential_TokenReadsBack()
        {
            // A random product id can only read back equal if the token really carries it.
            var prod = Guid.NewGuid();
            var sent = new NavCredential("alice", "pa ss", "faxes", 30, prod);

            // Only the Hidden string is passed on, so every field asserted below has to be encoded
            // in the token.
            var back = new NavCredential(sent.Hidden);

            Assert.Equal("alice", back.User);
            Assert.Equal("pa ss", back.Pass);
            Assert.Equal("faxes", back.Page);
            Assert.Equal(prod, back.ProdId);
            // Exact equality is required, so any rounding of the expiry inside the token would
            // fail here.
            Assert.Equal(sent.ExpiresUtc, back.ExpiresUtc);
            Assert.False(back.IsExpired);
        }

        [Fact]
        public void NavCredential_PastExpiryIsExpired()
        {
            // A negative lifetime puts the expiry before now, and with no product id passed,
            // ProdId reads back as null rather than Guid.Empty.
            var back = new NavCredential(new NavCredential("alice", "pw", "faxes", -1).Hidden);

            Assert.True(back.IsExpired);
            Assert.Null(back.ProdId);
        }

        [Fact]
        public void PlanType_Predicates()
        {
            // Each plan is checked against all four predicates: the two it must satisfy and the
            // two it must not.
            Assert.True(PlanType.CreditPrePaid.IsCredit() && PlanType.CreditPrePaid.IsPrePaid());
            Assert.False(PlanType.CreditPrePaid.IsMoney() || PlanType.CreditPrePaid.IsMonthToMonth());
            Assert.True(PlanType.MoneyPrePaid.IsMoney() && PlanType.MoneyPrePaid.IsPrePaid());
            Assert.False(PlanType.MoneyPrePaid.IsCredit() || PlanType.MoneyPrePaid.IsMonthToMonth());
            Assert.True(PlanType.MoneyMonth2Month.IsMoney() && PlanType.MoneyMonth2Month.IsMonthToMonth());
            Assert.False(PlanType.MoneyMonth2Month.IsCredit() || PlanType.MoneyMonth2Month.IsPrePaid());
        }

        [Fact]
        public void TransportFailure_ComesBackAsFailedResult()
        {
            // Nothing is expected to listen on loopback port 1, so the call fails while connecting
            // rather than at a service.
            FaxInterface.RestUrlTemplate = "http://127.0.0.1:1/REST/{0}/json";

            var r = FaxInterface.Ping("hello");

            Assert.False(r.Success);
            Assert.False(string.IsNullOrEmpty(r.ErrorString));
            // InfoString carries fixed text for a failed call, while ErrorString holds the
            // transport's own message.
            Assert.Equal("Error Calling API.", r.InfoString);
            // Contacts, resellers, and a reply that reads as nothing, fail the same way instead of throwing.
            ContactInterface.RestUrlTemplate = ReportInterface.RestUrlTemplate = FaxInterface.RestUrlTemplate;
            Assert.False(ContactInterface.SearchContactList("alice", "alice-pass").Success);
            Assert.False(ResellerInterface.GetResellers("alice", "alice-pass").Success);
            // An empty reply body parses to a failed result rather than to a default true or
            // false.
            Assert.False("".ProcessResults<bool>().Success);
        }
    }
}
