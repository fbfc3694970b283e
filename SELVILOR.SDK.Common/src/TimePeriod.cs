/*
 * Models a UTC time period whose start is inclusive and whose end is exclusive, computed from a
 * hierarchical HeFrequency value and an instant the period must contain. Every constructor that
 * has a frequency goes through SetStartAndEndOnTimePeriod. For fixed-length frequencies it rounds
 * down to a grid counted from a fixed 1854 anchor plus an offset. For calendar-based frequencies
 * it walks month by month until the window contains the instant. PeriodName writes the end and the
 * frequency into a string that the string constructor parses back. Static helpers give nominal
 * frequency lengths in several units.
 */
using System;
using System.Collections.Generic;

namespace SELVILOR.SDK.Common
{
    [Serializable()]
    public class TimePeriod
    {
        #region class data
        /// <summary>
        /// Inclusive start; stays WfDateTime.UnAssigned when the frequency is unassigned.
        /// </summary>
        private DateTime _periodStart_InclusiveUtc = WfDateTime.UnAssigned;
        /// <summary>
        /// Exclusive end. Containment tests use start &lt;= t &lt; end, and PeriodName, Equals and
        /// GetHashCode are keyed on this value rather than on the start.
        /// </summary>
        private DateTime _periodEnd_ExclusiveUtc = WfDateTime.UnAssigned;
        /// <summary>
        /// Level-2 frequency. A level-1 value passed to SetStartAndEndOnTimePeriod is replaced by
        /// its last level-2 descendant. UnAssigned_ is the only value that IsUnassigned checks.
        /// </summary>
        private HeFrequency _heFrequencyL2 = HeFrequency.UnAssigned_;
        /// <summary>
        /// Subtracted from the exclusive end to give the last whole second inside the period.
        /// </summary>
        private const int PERIOD_END_INCLUSIVE_OFFSET_SECONDS = -1;
        #endregion
        #region public overloaded constructors/ToString
        /// <summary>
        /// Returns the period name, so the output can be passed back to Parse.
        /// </summary>
        public override string ToString()
        {
            return this.PeriodName;
        }
        /// <summary>
        /// Create default TimePeriod, starting relative to DateTime.UtcNow, with HeFrequency.UnAssigned_
        /// </summary>
        public TimePeriod()  : this(HeFrequency.UnAssigned_, DateTime.UtcNow)  {
        }
        /// <summary>
        /// Uses the current UTC time as the instant the period must contain.
        /// </summary>
        public TimePeriod(HeFrequency f) : this( f, DateTime.UtcNow ) { }

        /// <summary>
        /// For UnAssigned_ the dates are set directly. Otherwise SetStartAndEndOnTimePeriod
        /// computes the period containing utcDateTime and may swap a level-1 f for a level-2
        /// descendant.
        /// </summary>
        public TimePeriod(HeFrequency f, DateTime utcDateTime) 
        {
            if (f == HeFrequency.UnAssigned_)
            {
                this._periodStart_InclusiveUtc = WfDateTime.UnAssigned;
                this._periodEnd_ExclusiveUtc = WfDateTime.UnAssigned;
                this._heFrequencyL2 = f;
            }
            else
            {
                SetStartAndEndOnTimePeriod(f, utcDateTime, this);
            }
        }


        /// <summary>
        /// Inverse of PeriodName. The first 19 characters are the end as "yyyy-MM-dd HH:mm:ss", one
        /// separator follows, and the next eight characters are the frequency name with hyphens
        /// standing for underscores.
        /// </summary>
        public TimePeriod(string periodName)
        {
            if (periodName == TimePeriod.UnAssignedValue || periodName == "")
            {
                this._heFrequencyL2 = HeFrequency.UnAssigned_;
                this._periodStart_InclusiveUtc = WfDateTime.UnAssigned;
                this._periodEnd_ExclusiveUtc = WfDateTime.UnAssigned;
            }
            else
            {
                DateTime utcEnd = DateTime.Parse(periodName.Substring(0, 19));
                _heFrequencyL2 = (HeFrequency) Enum.Parse(typeof(HeFrequency), periodName.Substring(20, 8).Replace("-", "_"));
                // The name records the exclusive end, which belongs to the following period.
                // Stepping back 10 seconds lands inside the named period before start and end are
                // recomputed.
                TimePeriod.SetStartAndEndOnTimePeriod(_heFrequencyL2, utcEnd.AddSeconds(-10), this);
            }
        }
        #endregion
        #region public Properties
        /// <summary>
        /// Use this over Equals to set class members to UnAssigned inorder to trigger it correctly the Equals of class.
        /// </summary>
        public bool IsUnassigned
        {
            // Depends only on the frequency; the dates are not consulted.
            get
            {
                if (this._heFrequencyL2 == HeFrequency.UnAssigned_)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// useful for unique file naming
        /// </summary>
        public string PeriodName
        {
            get
            {
                return TimePeriod.GetPeriodName(this);
            }
        }
        public HeFrequency Frequency
        {
            get
            {
                return this._heFrequencyL2;
            }
        }
        public HeFrequency FrequencyL1
        {
            get
            {
                // Level-1 ancestor of the stored frequency, which GetUsingClosestOffset and the
                // count helpers also call the interval-only frequency.
                return HeWrapper<HeFrequency>.GetAncestor(this._heFrequencyL2, 1);
            }
        }
        public DateTime PeriodStart
        {
            get
            {
                return this._periodStart_InclusiveUtc;
            }
        }
        public DateTime PeriodStartInclusive
        {
            get
            {
                return this._periodStart_InclusiveUtc;
            }
        }
        public DateTime PeriodEnd
        {
            get
            {
                return this._periodEnd_ExclusiveUtc;
            }
        }
        public DateTime PeriodEndExclusive
        {
            get
            {
                return this._periodEnd_ExclusiveUtc;
            }
        }
        public DateTime PeriodEndInclusive
        {
            get
            {
                // Example: an end of 11:00:00 gives 10:59:59. Instants with fractional seconds
                // after 10:59:59 are still inside the period but later than this value.
                return this._periodEnd_ExclusiveUtc.AddSeconds(PERIOD_END_INCLUSIVE_OFFSET_SECONDS);
            }
        }

        public TimePeriod NextTimePeriod
        {
            get
            {
                // The exclusive end is the first instant outside this period, so the period built
                // around it is the one that follows.
                return new TimePeriod(this.Frequency, this._periodEnd_ExclusiveUtc);
            }
        }
        public TimePeriod PreviousTimePeriod
        {
            get
            {
                // Ten seconds before the inclusive start lies in the preceding period, which is
                // then rebuilt at the same frequency.
                return new TimePeriod(this.Frequency, this._periodStart_InclusiveUtc.AddSeconds(-10));
            }
        }
        public bool IsExpired
        {
            get
            {
                return TimePeriod.PeriodIsExpired(this);
            }
        }
        public bool DateIsInTimePeriod(DateTime utcDateTime)
        {
            // Half-open test on raw ticks; the DateTimeKind of the argument is not compared.
            if (utcDateTime.Ticks >= this.PeriodStart.Ticks && utcDateTime.Ticks < this.PeriodEnd.Ticks)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public bool DateIsAfterTimePeriod(DateTime utcDateTime)
        {
            if (utcDateTime.Ticks >= PeriodEnd.Ticks)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public bool DateIsBeforeTimePeriod(DateTime utcDateTime)
        {
            if (utcDateTime.Ticks < PeriodStart.Ticks)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public int LengthDays
        {
            get
            {
                // The int cast truncates, so a 23-hour period reports 0 days. ToDisplayString
                // relies on that to decide whether to show times of day.
                return (int)(new TimeSpan(this._periodEnd_ExclusiveUtc.Ticks - this._periodStart_InclusiveUtc.Ticks)).TotalDays;
            }
        }
        public int LengthHours
        {
            get
            {
                return (int)(new TimeSpan(this._periodEnd_ExclusiveUtc.Ticks - this._periodStart_InclusiveUtc.Ticks)).TotalHours;
            }
        }
        public int LengthMinutes
        {
            get
            {
                return (int)(new TimeSpan(this._periodEnd_ExclusiveUtc.Ticks - this._periodStart_InclusiveUtc.Ticks)).TotalMinutes;
            }
        }
        public int LengthSeconds
        {
            get
            {
                return (int)(new TimeSpan(this._periodEnd_ExclusiveUtc.Ticks - this._periodStart_InclusiveUtc.Ticks)).TotalSeconds;
            }
        }
        public long LengthMilliSeconds
        {
            get
            {
                return (long)(new TimeSpan(this._periodEnd_ExclusiveUtc.Ticks - this._periodStart_InclusiveUtc.Ticks)).TotalMilliseconds;
            }
        }
        public long MilliSecondsToEnd
        {
            get
            {
                // Clamped to 0 once the end has passed, so the result is not negative.
                if (this._periodEnd_ExclusiveUtc < DateTime.UtcNow)
                {
                    return 0;
                }
                else
                {
                    return (long)(new TimeSpan(this._periodEnd_ExclusiveUtc.Ticks - DateTime.UtcNow.Ticks)).TotalMilliseconds;
                }
            }
        }
        #endregion
        #region Statistically Helpful methods
        /// <summary>
        /// A period shorter than one whole day shows the start date, start time and end time. A
        /// longer one shows only the two dates, both formatted in the current culture.
        /// </summary>
        public string ToDisplayString()
        {
            if (this.IsUnassigned )
            {
                return "UnAssigned";
            }
            else if (this.LengthDays < 1 )
            {
                return this.PeriodStart.ToShortDateString() + " " + this.PeriodStart.ToShortTimeString() + " to " + this.PeriodEnd.ToShortTimeString();
            }
            else
            {
                return this.PeriodStart.ToShortDateString() + " to " + this.PeriodEnd.ToShortDateString();
            }
        }

        /// <summary>
        /// Makes the same length-based choice as ToDisplayString. When fileSystemSafe is true the
        /// text comes from FileHelper instead, with an extra false argument for periods of a day or
        /// more.
        /// </summary>
        public string ToDisplayString(bool fileSystemSafe)
        {
            if (this.IsUnassigned)
            {
                return "UnAssigned";
            }
            else if (!fileSystemSafe)
            {
                return this.ToDisplayString();
            }
            else
            { 
                if (this.LengthDays < 1)
                {
                    return FileHelper.FormFileSystemSafeString(this.PeriodStart, this.PeriodEnd);
                }
                else
                {
                    return FileHelper.FormFileSystemSafeString(this.PeriodStart, this.PeriodEnd, false);
                }
            }

        }


        #endregion
        /// <summary>
        ///  Used for testing (and maybe elsewhere)
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Any two unassigned periods are equal whatever their dates. Otherwise frequency and
            // exclusive end must both match; the start is not compared.
            if (obj is TimePeriod)
            {
                TimePeriod tp = (TimePeriod)obj;
                if (tp._heFrequencyL2 == HeFrequency.UnAssigned_ && this._heFrequencyL2 == HeFrequency.UnAssigned_)
                {
                    return true;
                }
                if (tp._heFrequencyL2 == this._heFrequencyL2 &&
                    tp._periodEnd_ExclusiveUtc == this._periodEnd_ExclusiveUtc)
                {
                    return true;
                }
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Every unassigned period hashes to 0, matching Equals, which treats all of them as
            // equal.
            return this._heFrequencyL2 == HeFrequency.UnAssigned_ ? 0 : this._heFrequencyL2.GetHashCode() ^ this._periodEnd_ExclusiveUtc.GetHashCode();
        }

        /// <summary>
        /// Parse a timeperiod name string into a TimePeriod 
        /// constructor
        /// </summary>
        /// <param name="periodName"> i.e. 2014-04-09 11:26:18-NN-NN-O4 </param>
        /// <returns></returns>
        public static TimePeriod Parse(string periodName)
        {
            return new TimePeriod(periodName);
        }

        #region static public methods
        public static string UnAssignedValue
        {
            get
            {
                return "UnAssigned";
            }
        }
        public static TimePeriod UnAssigned
        {
            get
            {
                // Each access builds a new instance rather than returning a shared one.
                return new TimePeriod(HeFrequency.UnAssigned_);
            }
        }
        /// <summary>
        /// Gets the time period of the given frequency
        /// that contains the current UTC time.
        /// </summary>
        /// <param name="heFrequencyL2"></param>
        /// <returns></returns>
        public static TimePeriod Current(HeFrequency heFrequencyL2)
        {
            return new TimePeriod(heFrequencyL2);
        }

        public static bool PeriodIsExpired( TimePeriod period)
        {
             // True once the current UTC time is at or past the exclusive end.
             return (period.DateIsAfterTimePeriod(DateTime.UtcNow));
        }

        public static TimePeriod GetUsingClosestOffset(HeFrequency f)
        {
            return TimePeriod.GetUsingClosestOffset(f, DateTime.UtcNow);
        }
        /// <summary>
        /// Builds the period at the interval-only frequency, then measures the whole days between
        /// its start and utcDateTime. For months and weeks it picks the variant whose offset is
        /// that many days. Example: utcDateTime 5 days 3 hours after a week's start gives gap.Days
        /// = 5 and the name "WW_D005_".
        /// </summary>
        public static TimePeriod GetUsingClosestOffset(HeFrequency f, DateTime utcDateTime)
        {
            HeFrequency intervalOnlyFrequency = HeWrapper<HeFrequency>.GetAncestor(f, 1);
            TimePeriod period = new TimePeriod(intervalOnlyFrequency, utcDateTime);
            TimeSpan gap = new TimeSpan(Math.Abs(period.PeriodStart.Ticks - utcDateTime.Ticks));
            // Capped at 30, so the generated name never asks for an offset beyond 30 days.
            int offsetDays = Math.Min(gap.Days, 30);
            if (intervalOnlyFrequency == HeFrequency.MM_ | intervalOnlyFrequency == HeFrequency.WW_)
            {
                // Enum.Parse throws if HeFrequency has no member with the generated name.
                HeFrequency offsetFreq = (HeFrequency)Enum.Parse(typeof(HeFrequency), intervalOnlyFrequency.ToString() +"D" + offsetDays.ToString().PadLeft(3,'0') + "_");
                period = new TimePeriod(offsetFreq, utcDateTime);

            }

            return period;
        }

        /// <summary>
        /// A month counts as 30 days here. Hourly, minute and all other ancestors give 0 whole
        /// days.
        /// </summary>
        public static int FrequencyDaysCount(HeFrequency f)
        {
            HeFrequency intervalOnlyFrequency = HeWrapper<HeFrequency>.GetAncestor(f, 1);
            switch (intervalOnlyFrequency)
            {
                case HeFrequency.MM_:
                    return 30;
                case HeFrequency.WW_:
                    return 7;
                case HeFrequency.DD_:
                    return 1;
                case HeFrequency.HH_:
                    return 0;
                case HeFrequency.NN_:
                    return 0;
                default:
                    return 0;
            }
        }
        public static int FrequencyHoursCount(HeFrequency f)
        {
             HeFrequency intervalOnlyFrequency = HeWrapper<HeFrequency>.GetAncestor(f, 1);
            switch (intervalOnlyFrequency)
            {
                case HeFrequency.MM_:
                    return 30 * 24;
                case HeFrequency.WW_:
                    return 7*24;
                case HeFrequency.DD_:
                    return 1*24;
                case HeFrequency.HH_:
                    return 1;
                case HeFrequency.NN_:
                    return 0;
                default:
                    return 0;
            }
        }
        /// <summary>
        /// Nominal minutes per interval; the seconds and milliseconds helpers derive from this.
        /// </summary>
        public static int FrequencyMinutesCount(HeFrequency f)
        {
            HeFrequency intervalOnlyFrequency = HeWrapper<HeFrequency>.GetAncestor(f, 1);
            switch (intervalOnlyFrequency)
            {
                case HeFrequency.MM_:
                    return 30 * 24 *60;
                case HeFrequency.WW_:
                    return 7 * 24 * 60;
                case HeFrequency.DD_:
                    return 1 * 24 * 60;
                case HeFrequency.HH_:
                    return 1 * 60;
                case HeFrequency.NN_:
                    return 1;
                default:
                    return 0;
            }
        }
        public static int FrequencySecondsCount(HeFrequency f)
        {
            // Monthly gives 43,200 × 60 = 2,592,000, which fits in an int.
            return (TimePeriod.FrequencyMinutesCount(f) * 60);
        }
        public static long FrequencyMilliSecondsCount(HeFrequency f)
        {
            // The cast to long comes before the multiplication because monthly 43,200 × 60,000 =
            // 2,592,000,000, which exceeds int.MaxValue.
            return ((long)TimePeriod.FrequencyMinutesCount(f) * 60 * 1000); ;
        }
        #endregion
        public static bool operator ==(TimePeriod a, TimePeriod b)
        {
            // If both are nul, or both are same instance, return true.
            if (System.Object.ReferenceEquals(a, b))
            {
                return true;
            }

            // If either one is null, return false.
            if (((object)a == null) || ((object)b) == null)
            {
                return false;
            }

            // Return true if the fields match:
            return a.Equals(b);
        }

        public static bool operator !=(TimePeriod a, TimePeriod b)
        {
            return !(a == b);
        }

        
        #region private methods
        /// <summary>
        /// Fixed UTC anchor from which fixed-length intervals are counted. Every period of one
        /// frequency falls on the same grid, whichever instant built it.
        /// </summary>
        private static DateTime refUtc
        {
            get
            {
                /// 1854-01-01 00:00:00.000 
                return new DateTime(1854, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            }
        }
        private static long refUtcTicks
        {
            get
            {
                return refUtc.Ticks;
            }
        }

        /// <summary>
        /// Reads the level-2 atom of f and truncates its offset to whole days through
        /// TimeSpan.Days.
        /// </summary>
        private static int DaysInOffset(HeFrequency f)
        {
            return TimePeriod.DaysInOffset((HeFrequencyL2)HeWrapper<HeFrequency>.GetAtomValue(f, 2));
        }
        private static int DaysInOffset(HeFrequencyL2 f)
        {
            return (new TimeSpan(TimePeriod.TicksInOffset(f))).Days;
        }
        private static int SecondsInOffset(HeFrequency f)
        {
            return TimePeriod.SecondsInOffset((HeFrequencyL2)HeWrapper<HeFrequency>.GetAtomValue(f, 2));
        }
        private static int SecondsInOffset(HeFrequencyL2 f)
        {
            // Keeps the bits selected by the mask and multiplies them by 16. TicksInOffset treats
            // the result as seconds.
            return ((int)f & 1048575) * 16;
        }

        private static long TicksInOffset(HeFrequency f)
        {
            return TimeSpan.FromSeconds(TimePeriod.SecondsInOffset(f)).Ticks;
        }
        private static long TicksInOffset(HeFrequencyL2 f)
        {
            return TimeSpan.FromSeconds(TimePeriod.SecondsInOffset(f)).Ticks;
        }

        private static long TicksInInterval(HeFrequency f)
        {
            return TimePeriod.TicksInInterval((HeFrequencyL1)HeWrapper<HeFrequency>.GetAtomValue(f, 1));
        }
        /// <summary>
        /// Interval lengths used by the fixed-length path. MM and ED map to 31 and 30 days, and any
        /// other value gives 0.
        /// </summary>
        private static long TicksInInterval(HeFrequencyL1 f)
        {
            switch (f)
            {
                case HeFrequencyL1.NN:
                    return (TimeSpan.FromMinutes(1)).Ticks;
                case HeFrequencyL1.HH:
                    return (TimeSpan.FromHours(1)).Ticks;
                case HeFrequencyL1.DD:
                    return (TimeSpan.FromDays(1)).Ticks;
                case HeFrequencyL1.WW:
                    return (TimeSpan.FromDays(7)).Ticks;
                case HeFrequencyL1.MM:
                    return (TimeSpan.FromDays(31)).Ticks;
                case HeFrequencyL1.ED:
                    return (TimeSpan.FromDays(30)).Ticks; ;
                default:
                    return 0;
            }
        }
        private static bool FrequencyIsPrecise(HeFrequency f)
        {
            return TimePeriod.FrequencyIsPrecise((HeFrequencyL1)HeWrapper<HeFrequency>.GetAtomValue(f, 1));
        }
        private static bool FrequencyIsPrecise(HeFrequencyL1 f)
        {
            // The listed calendar-based frequencies return false and are handled by the switch on
            // fL1 in SetStartAndEndOnTimePeriod. Every other value is treated as fixed-length.
            switch (f)
            {
                case HeFrequencyL1.SM:
                case HeFrequencyL1.MM:
                case HeFrequencyL1.BM:
                case HeFrequencyL1.QQ:
                case HeFrequencyL1.SY:
                case HeFrequencyL1.YY:
                case HeFrequencyL1.ED:
                    return false;
                default:
                    return true;
            }
        }
        private static string GetPeriodName(TimePeriod p)
        {
            string periodName = TimePeriod.UnAssignedValue;
            if (p._heFrequencyL2 == HeFrequency.UnAssigned_)
            {
                return periodName;
            }
            else
            {
                // The "s" format always gives 19 characters, "yyyy-MM-ddTHH:mm:ss", with T turned
                // into a space. The string constructor's Substring(0, 19) depends on that length.
                periodName = p.PeriodEnd.ToString("s").Replace("T", " ");
                periodName += "-";
                periodName += p._heFrequencyL2.ToString().Replace("_", "-");
                return periodName;
            }
        }
        /// <summary>
        /// Writes start, end and frequency onto p. The frequency is normalised to level 2 first;
        /// the two paths then compute the dates differently.
        /// </summary>
        private static void SetStartAndEndOnTimePeriod(HeFrequency f, DateTime includedUtc, TimePeriod p)
        {
            if (f == HeFrequency.UnAssigned_)
            {
                p._periodStart_InclusiveUtc = WfDateTime.UnAssigned;
                p._periodEnd_ExclusiveUtc = WfDateTime.UnAssigned;
            }
            else
            {
                // A level-1 frequency has no offset of its own, so the last of its level-2
                // descendants is used and stored instead.
                if (HeWrapper<HeFrequency>.GetRank(f) == 1)
                {
                    List<HeFrequency> descendants = HeWrapper<HeFrequency>.GetDescendants(f, 2);
                    f = descendants[descendants.Count - 1];
                    p._heFrequencyL2 = f;
                }
                else
                {
                    if (f != p._heFrequencyL2)
                    {
                        p._heFrequencyL2 = f;
                    }
                }

                HeFrequencyL1 fL1 = (HeFrequencyL1)HeWrapper<HeFrequency>.GetAtomValue(f, 1);
                HeFrequencyL2 fL2 = (HeFrequencyL2)HeWrapper<HeFrequency>.GetAtomValue(f, 2);

                if (TimePeriod.FrequencyIsPrecise(f))
                {
                    long ticks = 0;
                    // Integer division rounds down to a whole number of intervals since refUtc
                    // plus the offset. Example: hourly with a zero offset and includedUtc 10:25
                    // gives a start of 10:00 and an end of 11:00.
                    ticks = ((includedUtc.Ticks - TimePeriod.TicksInOffset(f)) - TimePeriod.refUtcTicks) / TimePeriod.TicksInInterval(f);
                    ticks = (ticks * TimePeriod.TicksInInterval(f)) + TimePeriod.TicksInOffset(f) + TimePeriod.refUtcTicks;
                    p._periodStart_InclusiveUtc = new DateTime(ticks, DateTimeKind.Utc);
                    p._periodEnd_ExclusiveUtc = p._periodStart_InclusiveUtc.AddTicks(TimePeriod.TicksInInterval(f));
                }
                else
                {
                    long timeOffset;
                    DateTime tempDate;
                    switch (fL1)
                    {
                        // The start is the instant itself, and the end is the offset's day count
                        // later at 23:59:59 of that date. These periods therefore do not follow a
                        // shared grid.
                        case HeFrequencyL1.ED:
                            timeOffset = DaysInOffset(f);
                            p._periodStart_InclusiveUtc = includedUtc;
                            p._periodEnd_ExclusiveUtc = includedUtc.AddDays(timeOffset).Date.AddHours(23).AddMinutes(59).AddSeconds(59);
                            break;
                        case HeFrequencyL1.MM:
                            timeOffset = TimePeriod.DaysInOffset(f);
                            // Jan 1 plus the offset, moved back a month, lands in the December
                            // before includedUtc's year, so early-January instants still fall in
                            // the first window.
                            tempDate = new DateTime(includedUtc.Year, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                            tempDate = tempDate.AddDays(timeOffset);
                            DateTime monthStart = tempDate.AddMonths(-1);
                            int count = 1;
                            // Example: with offset 0, monthStart is Dec 1 of the prior year;
                            // includedUtc Mar 15 ends the loop at count 4, the window Mar 1 to Apr
                            // 1.
                            while( !(monthStart.AddMonths(count -1) <= includedUtc && includedUtc < monthStart.AddMonths(count)))
                            {
                                count++;
                            }
                            // Both bounds are taken from monthStart each time, so AddMonths
                            // clamping a late day to a short month's last day does not carry into
                            // later months.
                            p._periodStart_InclusiveUtc = monthStart.AddMonths(count -1);
                            p._periodEnd_ExclusiveUtc = monthStart.AddMonths(count);
                            break;
                        case HeFrequencyL1.SM:
                            // Two day offsets packed into fL2: the second byte holds the first one
                            // and the low byte holds the second.
                            int firstDayOffset = (((int)fL2 & 0xFF00) >> 8);
                            int secondDayOffset = ((int)fL2 & 0xFF);
                            int daysInMonth = DateTime.DaysInMonth(includedUtc.Year, includedUtc.Month);
                            // Clamped to the current month's length. Example: offset 30 in a
                            // 30-day month gives day 30.
                            int firstDay = (daysInMonth < (firstDayOffset + 1) ? daysInMonth : (firstDayOffset + 1));
                            int secondDay = (daysInMonth < (secondDayOffset + 1) ? daysInMonth : (secondDayOffset + 1));
                            int startDayOffset = 0;
                            int endDayOffset = 0;
                            // Before the first day, the period runs from the previous month's
                            // second day to this month's first day. Between the two days it runs
                            // first to second; from the second day on it runs second to the next
                            // month's first.
                            if (includedUtc.Day < firstDay)
                            {
                                startDayOffset = secondDayOffset;
                                endDayOffset = firstDayOffset;
                            }
                            else if (includedUtc.Day >= firstDay && includedUtc.Day < secondDay){
                                startDayOffset = firstDayOffset;
                                endDayOffset = secondDayOffset;
                            }
                            else if (includedUtc.Day >= secondDay){
                                startDayOffset = secondDayOffset;
                                endDayOffset = firstDayOffset;
                            }
                            // Start and end are first placed in the December before includedUtc's
                            // year, as in the MM case.
                            tempDate = new DateTime(includedUtc.Year, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                            tempDate = tempDate.AddDays(startDayOffset);
                            DateTime startDate = tempDate.AddMonths(-1);
                            tempDate = new DateTime(includedUtc.Year, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                            tempDate = tempDate.AddDays(endDayOffset);
                            DateTime endDate = tempDate.AddMonths(-1);
                            // When the end offset is the smaller one, the period crosses a month
                            // boundary, so the end moves one month later.
                            if (endDate < startDate)
                            {
                                endDate = endDate.AddMonths(+1);
                            }
                            int monthsLater = 0;
                            // Example: offsets 0 and 14, includedUtc Mar 20: start Dec 15, end Jan
                            // 1, and the loop stops at monthsLater 3, giving Mar 15 to Apr 1.
                            while (!(startDate.AddMonths(monthsLater) <= includedUtc && includedUtc < endDate.AddMonths(monthsLater)))
                            {
                                monthsLater++;
                            }
                            p._periodStart_InclusiveUtc = startDate.AddMonths(monthsLater);
                            p._periodEnd_ExclusiveUtc = endDate.AddMonths(monthsLater);
                            break;
                    }
                }



            }
        }
        #endregion
    }
}
