/*
 * Checks the price-alert form: one rule blocks editing when the current account is shared with the
 * user, and one price rule rejects prices that are not positive or whose condition is already met
 * by the live bid or ask. The price rule is registered under three property names, so changing the
 * price, the price type or the condition re-checks it. Symbol and quote changes raise
 * RulesChanged, so the "already met" check follows the market. Dispose releases the owned
 * shared-account value source and removes both event handlers.
 */
using System;
using Core.Container;
using Mobile.Domain.CId.EmailAlerts.PriceAlerts;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts.SetPriceAlert;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.ValueSources;
using static Mobile.LocalizedStrings.MobileStrings;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation;

[Export(typeof(ICreateNewAlertContentViewModelValidator))]
public class CreateNewAlertContentViewModelValidator : MobileValidatorBase<ICreateNewAlertContentViewModel>,
    ICreateNewAlertContentViewModelValidator
{
    private readonly ICurrentAccountIsSharedWithMeValueSource _currentAccountIsSharedWithMeValueSource;
    private readonly ISymbolContext _symbolContext;

    public CreateNewAlertContentViewModelValidator(ISymbolContext symbolContext,
        Func<ICurrentAccountIsSharedWithMeValueSource> currentAccountIsSharedWithMeValueSourceFactory)
    {
        // The factory is called once here, so this validator owns the value source and disposes it
        // in Dispose.
        _currentAccountIsSharedWithMeValueSource = currentAccountIsSharedWithMeValueSourceFactory();

        AddRule("CurrentAccountIsSharedWithMeValueSource", ValidateAccountIsNotSharedWithMe);
        // Price, price type and condition all feed the same check, so each of them is a key for
        // ValidatePrice.
        AddRule(nameof(ICreateNewAlertContentViewModel.SpotPrice), ValidatePrice);
        AddRule(nameof(ICreateNewAlertContentViewModel.SpotPriceType), ValidatePrice);
        AddRule(nameof(ICreateNewAlertContentViewModel.ConditionType), ValidatePrice);

        _symbolContext = symbolContext;
        // Both handlers must be removed in Dispose, or the symbol context keeps this validator
        // alive.
        _symbolContext.ValueChanged += OnSymbolContextChanged;
        _symbolContext.QuotesChanged += OnSymbolContextQuotesChanged;
    }

    /// <summary>
    /// Null when no symbol is set or the symbol has no quote; Ask below works the same way.
    /// </summary>
    private Quote? Bid => _symbolContext.Value?.Bid;

    private Quote? Ask => _symbolContext.Value?.Ask;

    private string? ValidateAccountIsNotSharedWithMe(ICreateNewAlertContentViewModel viewmodel)
    {
        // Comparing with true makes an unknown (null) value count as not shared.
        if (_currentAccountIsSharedWithMeValueSource.Value == true)
            return YouCantEditPriceAlertsForSharedAccount;

        return null;
    }

    private string? ValidatePrice(ICreateNewAlertContentViewModel viewModel)
    {
        var accountIsSharedWithMeErrorMessage = ValidateAccountIsNotSharedWithMe(viewModel);
        // When the account is shared, the price rule reports nothing, so only the shared-account
        // message is shown.
        if (accountIsSharedWithMeErrorMessage != null)
            return null;
        
        if (viewModel.SpotPrice <= 0)
            return PleaseEnterAValidPrice;

        // Any SpotPriceType other than Bid or Ask throws.
        decimal? quotePrice = viewModel.SpotPriceType switch
        {
            SpotPriceType.Bid => Bid?.Value,
            SpotPriceType.Ask => Ask?.Value,
            _ => throw new ArgumentOutOfRangeException()
        };

        // With no quote yet, the condition cannot be judged, so no error is reported.
        if (quotePrice == null)
            return null;

        // Example: GreaterThanOrEqualTo with price 1.2000 and a quote of 1.2050 is already met and
        // returns the message; with a quote of 1.1900 it returns null.
        return viewModel.ConditionType switch
        {
            ConditionType.GreaterThanOrEqualTo when quotePrice >= viewModel.SpotPrice => PriceValidation_TheConditionIsAlreadyMet,
            ConditionType.LessThanOrEqualTo when quotePrice <= viewModel.SpotPrice => PriceValidation_TheConditionIsAlreadyMet,
            ConditionType.GreaterThanOrEqualTo or ConditionType.LessThanOrEqualTo => null,
            _ => throw new ArgumentOutOfRangeException()
        };
    }

    private void OnSymbolContextChanged()
    {
        RaiseRulesChanged();
    }

    private void OnSymbolContextQuotesChanged(QuoteType _)
    {
        RaiseRulesChanged();
    }

    public void Dispose()
    {
        _currentAccountIsSharedWithMeValueSource.Dispose();

        _symbolContext.ValueChanged -= OnSymbolContextChanged;
        _symbolContext.QuotesChanged -= OnSymbolContextQuotesChanged;
    }
}
