using System;
using SuperCommon;

namespace SELVILOR.SDK.Common
{
    //The kind of interval: the level-1 atoms of HeFrequency, at the bits they hold there (mask 0x7FE00000).
    public enum HeFrequencyL1
    {
        NN = 1 << 21, // minute
        HH = 2 << 21, // hour
        DD = 3 << 21, // day
        WW = 4 << 21, // week
        MM = 5 << 21, // calendar month
        ED = 6 << 21, // from a given instant to the end of the day a number of days later
        SM = 7 << 21, // semi-monthly
        BM = 8 << 21, // bi-monthly
        QQ = 9 << 21, // quarter
        SY = 10 << 21, // half year
        YY = 11 << 21, // year
    }

    //The offset of the interval: the level-2 atoms of HeFrequency (mask 0x001FFFFF).
    //Dnnn: the low 20 bits count 16-second units, so 5400 units are one day. S01_15: the semi-monthly days 1 and 15
    //(day offset of the first boundary in bits 8 to 15, of the second in bits 0 to 7).
    public enum HeFrequencyL2
    {
        D000 = 0x100000, // zero offset: a marker bit above the 20 offset bits, so the atom is not empty
        D001 = 5400,
        D002 = 10800,
        D003 = 16200,
        D004 = 21600,
        D005 = 27000,
        D006 = 32400,
        D007 = 37800,
        D008 = 43200,
        D009 = 48600,
        D010 = 54000,
        D011 = 59400,
        D012 = 64800,
        D013 = 70200,
        D014 = 75600,
        D015 = 81000,
        D016 = 86400,
        D017 = 91800,
        D018 = 97200,
        D019 = 102600,
        D020 = 108000,
        D021 = 113400,
        D022 = 118800,
        D023 = 124200,
        D024 = 129600,
        D025 = 135000,
        D026 = 140400,
        D027 = 145800,
        D028 = 151200,
        D029 = 156600,
        D030 = 162000,
        S01_15 = (0 << 8) | 14,
    }

    //A frequency: a rank-1 member is an interval only, a rank-2 member adds its offset. Names are 8 characters (PeriodName).
    //D000 is the largest offset value, so a rank-1 member stands for its zero-offset slot in TimePeriod.
    [HeirarchicalEnum(0, new int[] { 0x7FE00000, 0x001FFFFF }, new Type[] { typeof(HeFrequencyL1), typeof(HeFrequencyL2) })]
    public enum HeFrequency
    {
        UnAssigned_ = 0,
        NN_ = (int)HeFrequencyL1.NN,
        NN_D000_ = NN_ | (int)HeFrequencyL2.D000,
        HH_ = (int)HeFrequencyL1.HH,
        HH_D000_ = HH_ | (int)HeFrequencyL2.D000,
        DD_ = (int)HeFrequencyL1.DD,
        DD_D000_ = DD_ | (int)HeFrequencyL2.D000,
        WW_ = (int)HeFrequencyL1.WW,
        WW_D000_ = WW_ | (int)HeFrequencyL2.D000,
        WW_D001_ = WW_ | (int)HeFrequencyL2.D001,
        WW_D002_ = WW_ | (int)HeFrequencyL2.D002,
        WW_D003_ = WW_ | (int)HeFrequencyL2.D003,
        WW_D004_ = WW_ | (int)HeFrequencyL2.D004,
        WW_D005_ = WW_ | (int)HeFrequencyL2.D005,
        WW_D006_ = WW_ | (int)HeFrequencyL2.D006,
        MM_ = (int)HeFrequencyL1.MM,
        MM_D000_ = MM_ | (int)HeFrequencyL2.D000,
        MM_D001_ = MM_ | (int)HeFrequencyL2.D001,
        MM_D002_ = MM_ | (int)HeFrequencyL2.D002,
        MM_D003_ = MM_ | (int)HeFrequencyL2.D003,
        MM_D004_ = MM_ | (int)HeFrequencyL2.D004,
        MM_D005_ = MM_ | (int)HeFrequencyL2.D005,
        MM_D006_ = MM_ | (int)HeFrequencyL2.D006,
        MM_D007_ = MM_ | (int)HeFrequencyL2.D007,
        MM_D008_ = MM_ | (int)HeFrequencyL2.D008,
        MM_D009_ = MM_ | (int)HeFrequencyL2.D009,
        MM_D010_ = MM_ | (int)HeFrequencyL2.D010,
        MM_D011_ = MM_ | (int)HeFrequencyL2.D011,
        MM_D012_ = MM_ | (int)HeFrequencyL2.D012,
        MM_D013_ = MM_ | (int)HeFrequencyL2.D013,
        MM_D014_ = MM_ | (int)HeFrequencyL2.D014,
        MM_D015_ = MM_ | (int)HeFrequencyL2.D015,
        MM_D016_ = MM_ | (int)HeFrequencyL2.D016,
        MM_D017_ = MM_ | (int)HeFrequencyL2.D017,
        MM_D018_ = MM_ | (int)HeFrequencyL2.D018,
        MM_D019_ = MM_ | (int)HeFrequencyL2.D019,
        MM_D020_ = MM_ | (int)HeFrequencyL2.D020,
        MM_D021_ = MM_ | (int)HeFrequencyL2.D021,
        MM_D022_ = MM_ | (int)HeFrequencyL2.D022,
        MM_D023_ = MM_ | (int)HeFrequencyL2.D023,
        MM_D024_ = MM_ | (int)HeFrequencyL2.D024,
        MM_D025_ = MM_ | (int)HeFrequencyL2.D025,
        MM_D026_ = MM_ | (int)HeFrequencyL2.D026,
        MM_D027_ = MM_ | (int)HeFrequencyL2.D027,
        MM_D028_ = MM_ | (int)HeFrequencyL2.D028,
        MM_D029_ = MM_ | (int)HeFrequencyL2.D029,
        MM_D030_ = MM_ | (int)HeFrequencyL2.D030,
        ED_ = (int)HeFrequencyL1.ED,
        ED_D030_ = ED_ | (int)HeFrequencyL2.D030,
        SM_ = (int)HeFrequencyL1.SM,
        SM_01_15 = SM_ | (int)HeFrequencyL2.S01_15,
    }
}
