/*
 * Lists the gender values Unknown, Male and Female, in declaration order.
 */
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
