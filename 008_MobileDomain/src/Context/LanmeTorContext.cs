/*
 * Turns the inherited enabled flag and pips value into a relative LanmeTor protection, and returns
 * null when the context is disabled.
 */
using Mobile.Domain.Protection;

namespace Mobile.Domain.Context;

public sealed class LanmeTorContext : ProtectionContextBase, ILanmeTorContext
{
    public LanmeTorContext(
        IPriceCalculationService priceCalculationService) : base(priceCalculationService)
    {
    }

    public LanmeTorProtection? CreateProtection()
    {
        return IsEnabled
            ? LanmeTorProtection.FromRelativeLanmeTor(PipsValue)
            : default;
    }
}
