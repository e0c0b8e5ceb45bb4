/*
 * Validates an optional size against symbol size constraints, returning error text or null.
 */
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Controls.SizeControl
{
    public interface ISizeValidator
    {
        string? Validate(decimal? value, ISizeConstraints constraints);
    }
}
