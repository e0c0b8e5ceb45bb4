/*
 * Formats a size for a symbol: stake-kind sizes throw, sizes carrying a lot size go to the lot
 * formatter without postfix, and the rest become a short volume with the base asset name.
 */
using Mobile.Domain.Copy;
using Mobile.Domain.Sizes;
namespace Mobile.ViewModels.Instrumentation.Formatting;

[Export(typeof(ICopySizeFormatter))]
public class CopySizeFormatter : ICopySizeFormatter
{
    private readonly ILotFormatter _lotFormatter;
    public CopySizeFormatter(ILotFormatter lotFormatter)
    {
        _lotFormatter = lotFormatter;
    }

    public string Format(Size size, ICIdSymbolInfo symbol)
    {
        if (size.Kind == DomainSizeKind.Stake)
        {
            throw new ArgumentOutOfRangeException();
        }

        if (IsTradeInLots(size, symbol))
        {
            return _lotFormatter.Format(size, false);
        }

        return SizeFormatHelper.GetShortVolume(size.Volume, symbol, includePostfix: true);
    }

    /// <summary>
    /// Decides by the size's LotSize alone: any non-default value means lots, zero means volume.
    /// </summary>
    public bool IsTradeInLots(Size size, ICIdSymbolInfo symbol)
    {
        return size.LotSize != default;
    }
}
