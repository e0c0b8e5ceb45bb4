/*
 * Exposes SymbolLanmeTorValidator as a rule on a protection view model's PipsValue. It also holds
 * a separate distance value source whose Invalidated event raises RulesChanged, so the rule is
 * re-run when the minimum distance may have changed. Dispose removes the handler and disposes the
 * value source and the inner validator.
 */
using System;
using Core.Container;
using Mobile.ViewModels.Controls.Base;
using Mobile.Domain.Context;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Validation;
using Mobile.Domain.Traders;
using StrongInject;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.LanmeTor;

public class SymbolLanmeTorViewModelValidator : MobileValidatorBase<IProtectionViewModel>,
    ISymbolLanmeTorViewModelValidator
{
    private readonly ISymbolLanmeTorValidator _symbolLanmeTorValidator;
    private readonly IValueSourcePerDependency<decimal?> _lanmeTorPriceDistanceValueSource;

    public SymbolLanmeTorViewModelValidator(Func<ISymbolLanmeTorValidator> symbolLanmeTorValidatorFactory,
        Func<IValueSourcePerDependency<decimal?>> lanmeTorPriceDistanceValueSourceFactory)
    {
        _symbolLanmeTorValidator = symbolLanmeTorValidatorFactory();
        // This instance is used here only for change notification; the inner validator computes
        // with its own value source.
        _lanmeTorPriceDistanceValueSource = lanmeTorPriceDistanceValueSourceFactory();
        _lanmeTorPriceDistanceValueSource.Invalidated += Invalidate;

        // Only PipsValue is a rule key; IsEnabled is read inside Validate but does not trigger it.
        AddRule(nameof(IProtectionViewModel.PipsValue), Validate);
    }

    private void Invalidate()
    {
        RaiseRulesChanged();
    }

    private string? Validate(IProtectionViewModel viewModel)
    {
        return _symbolLanmeTorValidator.Validate(viewModel.IsEnabled, viewModel.PipsValue);
    }

    public void Dispose()
    {
        // The handler is removed before disposal so no late invalidation reaches this validator.
        _lanmeTorPriceDistanceValueSource.Invalidated -= Invalidate;
        _lanmeTorPriceDistanceValueSource.Dispose();

        _symbolLanmeTorValidator.Dispose();
    }
}
