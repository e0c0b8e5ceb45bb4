/*
 * Sponsor product kinds; AlgoInfo is another name for Algo, value 3.
 */
namespace Mobile.Domain.Invite.SponsorProducts;

public enum SponsorProductType
{
    Platform = 0, 
    Strategy = 1, 
    SharedChart = 2, 
    Algo = 3,
    AlgoInfo = Algo,
}
