/*
 * Turns an optional position impact, including null, into display text.
 */
namespace Mobile.Domain.Deals
{
    public interface IPositionImpactLocalizationService
    {
        string Localize(PositionImpact? positionImpact);
    }
}
