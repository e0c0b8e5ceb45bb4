using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Controls.Base.MarketRange;

/// <summary>
/// Validates a market range view model against the digits and limits of one symbol.
/// </summary>
public interface ISymbolMarketRangeViewModelValidator : IAbstractValidator
{
}
