/*
 * Formats a non-stake size as its quantity, adding the lots postfix when requested; stake-kind
 * sizes throw ArgumentException.
 */
using Mobile.Domain.Sizes;
namespace Mobile.ViewModels.Instrumentation.Formatting;

[Export(typeof(ILotFormatter))]
public class LotFormatter : ILotFormatter
{
    public string Format(Size size, bool includePostfix)
    {
        if (size.Kind == DomainSizeKind.Stake)
        {
            throw new ArgumentException("Size should have volume or quantity kind");
        }

        return SizeFormatHelper.QuantityToString(size.Quantity, includePostfix);
    }
}
