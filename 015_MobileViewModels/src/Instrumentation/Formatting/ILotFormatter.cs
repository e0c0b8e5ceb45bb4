/*
 * Formats a Size as text; a flag chooses whether a postfix is included.
 */
using Mobile.Domain.Sizes;
namespace Mobile.ViewModels.Instrumentation.Formatting;

public interface ILotFormatter
{
    string Format(Size size, bool includePostfix);
}
