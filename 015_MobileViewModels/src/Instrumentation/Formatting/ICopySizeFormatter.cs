/*
 * Formats a Size as text against an ICIdSymbolInfo.
 */
using Mobile.Domain.Copy;
using Mobile.Domain.Sizes;
namespace Mobile.ViewModels.Instrumentation.Formatting;

public interface ICopySizeFormatter
{
    string Format(Size size, ICIdSymbolInfo symbol);
}
