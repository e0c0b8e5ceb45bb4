/*
 * Formats a volume- or quantity-kind size as its quantity, adding the stakes postfix when
 * requested; stake-kind sizes throw ArgumentException.
 */
using Mobile.Domain.Sizes;
namespace Mobile.ViewModels.Instrumentation.Formatting;

[Export(typeof(IFakeStakeFormatter))]
public class FakeStakeFormatter : IFakeStakeFormatter
{
    public string Format(Size size, bool includePostfix)
    {
        if (size.Kind == DomainSizeKind.Stake)
        {
            throw new ArgumentException("Size should have volume or quantity kind");
        }

        return SizeFormatHelper.QuantityToString(size.Quantity, includePostfix, isFakeSpreadBetting: true);
    }
}
