/*
 * Industry of a category, with None as the zero default.
 */
namespace SELVILOR.SDK.Models
{
    public enum CategoryIndustry
    {
        None = 0,
        Medical = 1,
        Education = 2,
        Law = 3
    }
}
