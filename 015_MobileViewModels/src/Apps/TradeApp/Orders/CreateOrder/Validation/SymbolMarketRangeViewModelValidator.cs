using System;
using Mobile.Domain.Context;
using Mobile.ViewModels.Controls.Base.MarketRange;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation;

/// <summary>
/// Keeps an enabled market range of an order ticket within the slippage rules of the context's symbol: 0 to 100 pips,
/// a multiple of the point size, and no wider than the symbol's bid.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(ISymbolMarketRangeViewModelValidator))]
public sealed class SymbolMarketRangeViewModelValidator : MobileValidatorBase<IMarketRangeViewModel>, ISymbolMarketRangeViewModelValidator
{
    private readonly ISymbolContext _symbolContext;
    private readonly ISlippageInPipsValidator _slippageInPipsValidator;

    public SymbolMarketRangeViewModelValidator(ISymbolContext symbolContext,
        Func<ISymbolContext, IPointSizeValidator> pointSizeValidatorFactory)
    {
        _symbolContext = symbolContext;
        _slippageInPipsValidator = new SlippageInPipsValidator(pointSizeValidatorFactory(symbolContext));
        AddRule(nameof(IMarketRangeViewModel.Value), ValidateValue);
        AddDependentProperty(nameof(IMarketRangeViewModel.IsEnabled));
    }

    private string ValidateValue(IMarketRangeViewModel viewModel) =>
        viewModel.IsEnabled && _symbolContext.Value is { } symbol
            ? _slippageInPipsValidator.SlippageInPipsIsValid(viewModel.Value, symbol.Bid?.Value, symbol.DigitsInfo)
            : NoError;
}
