/*
 * NotSpecified is 4, so a default value reads as MoreThan40Times.
 */
namespace Mobile.Domain.ProfileManagement.Enums
{
    public enum AmountOfTrades
    {
        MoreThan40Times,
        From20To30Times,
        UpTo20Times,
        Never,
        NotSpecified
    }
}
