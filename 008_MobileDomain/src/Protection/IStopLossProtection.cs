/*
 * A protection that also reports whether its stop loss is guaranteed.
 */
namespace Mobile.Domain.Protection
{
    public interface IStopLossProtection : IProtection
    {
        bool IsGuaranteed { get; }
    }
}
