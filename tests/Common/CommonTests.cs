/*
 * Checks the shared date and result helpers through their public members. TimePeriod is built from
 * a frequency and a date, stepped to its neighbours, named and parsed back. HeWrapper answers
 * rank, parent, child and sibling questions over HeFrequency's two-level names. FFResult carries a
 * value or an exception with a warning. Every expected date is worked out from one fixed Wednesday
 * in UTC.
 */
using System;
using System.Linq;
using SELVILOR.SDK.Common;
using Xunit;

namespace Tests.Common
{
    public class CommonTests
    {
        /// <summary>
        /// A Wednesday in UTC, three days after the Sunday that starts its week, so offsets can be
        /// checked against weekday counts.
        /// </summary>
        static readonly DateTime Wed = new DateTime(2024, 3, 20, 10, 37, 12, DateTimeKind.Utc);
        static DateTime Utc(int y, int m, int d) { return new DateTime(y, m, d, 0, 0, 0, DateTimeKind.Utc); }

        [Fact]
        public void TimePeriod_HoldsDate_StepsAndParsesBack()
        {
            // A rank-1 frequency takes its zero-offset slot: weeks run Sunday to Sunday.
            var week = new TimePeriod(HeFrequency.WW_, Wed);
            // The rank-1 WW_ becomes its D000 child, so the week starts on the Sunday before Wed
            // and ends on the next Sunday.
            Assert.Equal(HeFrequency.WW_D000_, week.Frequency);
            Assert.Equal(Utc(2024, 3, 17), week.PeriodStart);
            Assert.Equal(Utc(2024, 3, 24), week.PeriodEnd);
            Assert.True(week.DateIsInTimePeriod(Wed));
            Assert.Equal(Utc(2024, 3, 31), week.NextTimePeriod.PeriodEnd);
            Assert.Equal(Utc(2024, 3, 10), week.PreviousTimePeriod.PeriodStart);
            // The name is the period end plus the frequency; Parse rebuilds an equal period that
            // also hashes alike.
            Assert.Equal("2024-03-24 00:00:00-WW-D000-", week.PeriodName);
            var back = TimePeriod.Parse(week.PeriodName);
            Assert.True(back == week);
            Assert.Equal(week.PeriodStart, back.PeriodStart);
            Assert.Contains(back, new System.Collections.Generic.HashSet<TimePeriod> { week });
            // The unassigned period must survive the same round trip.
            Assert.True(TimePeriod.Parse(TimePeriod.UnAssigned.PeriodName).IsUnassigned);
        }

        [Fact]
        public void TimePeriod_CalendarKindsAndClosestOffset()
        {
            var month = new TimePeriod(HeFrequency.MM_, Wed);
            Assert.Equal(Utc(2024, 3, 1), month.PeriodStart);
            Assert.Equal(Utc(2024, 4, 1), month.PeriodEnd);
            Assert.Equal(Utc(2024, 2, 1), month.PreviousTimePeriod.PeriodStart);
            // The real length follows the calendar (31 days here), while
            // FrequencyMilliSecondsCount gives a fixed 30 days for any month.
            Assert.Equal(31L * 24 * 3600 * 1000, month.LengthMilliSeconds);
            Assert.Equal(30L * 24 * 3600 * 1000, TimePeriod.FrequencyMilliSecondsCount(HeFrequency.MM_));
            // The month after the current one has at least 28 days still to run, so more than 27
            // always holds.
            Assert.True(new TimePeriod(HeFrequency.MM_).NextTimePeriod.MilliSecondsToEnd > 27L * 24 * 3600 * 1000);
            // Offset D014 starts fourteen days after the 1st, and survives a round trip through
            // its name.
            var fifteenth = TimePeriod.Parse(new TimePeriod(HeFrequency.MM_D014_, Wed).PeriodName);
            Assert.Equal(Utc(2024, 3, 15), fifteenth.PeriodStart);
            Assert.Equal(Utc(2024, 4, 15), fifteenth.PeriodEnd);
            // Wed falls in the second half-month, from the 15th to the 1st of the next month.
            var semi = new TimePeriod(HeFrequency.SM_, Wed);
            Assert.Equal(Utc(2024, 3, 15), semi.PeriodStart);
            Assert.Equal(Utc(2024, 4, 1), semi.PeriodEnd);
            Assert.Equal(Utc(2024, 4, 15), semi.NextTimePeriod.PeriodEnd);
            // The closest offset starts the period on the day of the date.
            var closest = TimePeriod.GetUsingClosestOffset(HeFrequency.WW_, Wed);
            Assert.Equal(HeFrequency.WW_D003_, closest.Frequency);
            Assert.Equal(Utc(2024, 3, 20), closest.PeriodStart);
            // The offset already given is replaced: Wed is nineteen days after the 1st, so D005
            // becomes D019.
            Assert.Equal(HeFrequency.MM_D019_, TimePeriod.GetUsingClosestOffset(HeFrequency.MM_D005_, Wed).Frequency);
        }

        [Fact]
        public void HeWrapper_HierarchyOfHeFrequency()
        {
            // Rank counts the levels in the name: 0 for unassigned, 1 for a bare kind, 2 for a
            // kind with an offset.
            Assert.Equal(0, HeWrapper<HeFrequency>.GetRank(HeFrequency.UnAssigned_));
            Assert.Equal(1, HeWrapper<HeFrequency>.GetRank(HeFrequency.HH_));
            Assert.Equal(2, HeWrapper<HeFrequency>.GetRank(HeFrequency.HH_D000_));
            Assert.Equal(HeFrequency.WW_, HeWrapper<HeFrequency>.GetParent(HeFrequency.WW_D003_));
            // One child per weekday offset, D000 to D006.
            Assert.Equal(7, HeWrapper<HeFrequency>.GetChildren(HeFrequency.WW_).Count);
            var siblings = HeWrapper<HeFrequency>.GetSiblings(HeFrequency.WW_D003_, false);
            Assert.Equal(6, siblings.Count);
            Assert.DoesNotContain(HeFrequency.WW_D003_, siblings);
            Assert.All(siblings, s => Assert.True(HeWrapper<HeFrequency>.IsSibling(s, HeFrequency.WW_D003_)));
            Assert.True(HeWrapper<HeFrequency>.IsAncestor(HeFrequency.MM_D014_, HeFrequency.MM_));
            Assert.False(HeWrapper<HeFrequency>.IsAncestor(HeFrequency.MM_D014_, HeFrequency.WW_));
            Assert.False(HeWrapper<HeFrequency>.IsChild(HeFrequency.WW_, HeFrequency.MM_D001_));
            // Level 2 is the offset part of the name, and level 1 is the kind.
            Assert.Equal("D003", HeWrapper<HeFrequency>.GetAtomName(HeFrequency.WW_D003_, 2));
            Assert.Equal(HeFrequencyL1.MM, (HeFrequencyL1)HeWrapper<HeFrequency>.GetAtomValue(HeFrequency.MM_D014_, 1));
        }

        [Fact]
        public void FFResult_SuccessAndFailure()
        {
            var ok = new FFResult<int>(42);
            Assert.True(ok.Success);
            Assert.False(ok.Failure);
            var failed = new FFResult<string>(new InvalidOperationException("no"), "careful");
            Assert.True(failed.Failure);
            Assert.True(failed.HasWarning);
            // Converting takes the other result's failure and warning, and the value falls back to
            // default, 0 for int.
            ok.ConvertFrom(failed);
            Assert.True(ok.Failure);
            Assert.Equal(0, ok.Result);
            Assert.Equal("careful", ok.Warning);
        }
    }
}
