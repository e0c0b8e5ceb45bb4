using System;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.StopLoss;
using Mobile.ViewModels.Controls.Base;
using Mobile.ViewModels.Controls.Base.StopLoss;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending;

/// <summary>
/// Validates the stop loss editor's pips value with the symbol's stop loss rules (the guaranteed flag included);
/// the inner validator is owned and disposed here.
/// </summary>
public sealed class SymbolStopLossViewModelValidator : MobileValidatorBase<ISymbolStopLossViewModel>, ISymbolStopLossViewModelValidator
{
    private readonly ISymbolStopLossValidator _symbolStopLossValidator;

    public SymbolStopLossViewModelValidator(ISymbolStopLossValidator symbolStopLossValidator)
    {
        _symbolStopLossValidator = symbolStopLossValidator;
        AddRule(nameof(IProtectionViewModel.PipsValue),
            viewModel => _symbolStopLossValidator.Validate(viewModel.IsEnabled, viewModel.PipsValue, viewModel.IsGuaranteedStopLoss));
        // Switching the stop loss on or off checks its pips again.
        AddDependentProperty(nameof(IProtectionViewModel.IsEnabled));
    }

    public void Dispose() => _symbolStopLossValidator.Dispose();
}
