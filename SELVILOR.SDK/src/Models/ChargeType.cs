/*
 * Kinds of billing charges, fees, purchases and discounts, numbered 0 to 24 in sequence with
 * Unknown = 0 as the default. StringEnumConverter makes Json.NET write and read member names
 * instead of numbers, so OcrPageCharge is written as "OcrPageCharge", not 4. Renaming a member
 * therefore changes the JSON text, while renumbering one does not.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SELVILOR.SDK.Models
{
    [Serializable]
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ChargeType
    {
        Unknown = 0,
        MiscCharge = 1,
        OveragePageCharge = 2,
        AiOveragePageCharge = 3,
        OcrPageCharge = 4,
        OtherPageCharge = 5,
        StoragePlanCharge = 6,
        WebsiteHostingCharge = 7,
        NumberHostingCharge = 8,
        PlanCharge = 9,
        AiPlanCharge = 10,
        MiscFee = 11,
        OnBoardingFee = 12,
        ProfessionalServicesFee = 13,
        NewNumberPortFee = 14,
        TokenPurchase = 15,
        NewNumberPurchase = 16,
        DiscountOneTime = 17,
        DiscountRecurring = 18,
        IntlZone1ServiceFee = 19,
        IntlZone1OveragePageCharge = 20,
        IntlZone2ServiceFee = 21,
        IntlZone2OveragePageCharge = 22,
        IntlZone3ServiceFee = 23,
        IntlZone3OveragePageCharge = 24,
    }
}
