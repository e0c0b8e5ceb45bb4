/*
 * Drives the price alert actions of the full-screen chart's tools panel, acting on whatever item
 * is selected in the shared thread-safe chart context. Edit opens or closes the EditPriceAlert
 * sheet, Remove deletes the selected alert, and Share passes a deep link for it to the share
 * service. Duplicate adds a copy shifted away from the original price and then selects the copy.
 * Two main-thread handlers keep the edit sheet and the IsEditButtonSelected flag in step with the
 * selection and the open sheet. Dispose detaches those handlers and cancels the private token that
 * bounds the duplicate flow's awaits.
 */
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.Domain.CId.EmailAlerts.PriceAlerts;
using Mobile.Domain.Context;
using Mobile.Domain.Extensions;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts.SetPriceAlert;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Extensions;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Services.Deeplink;

namespace Mobile.ViewModels.Chart.FullScreenChart.ToolsPanel;

/// <summary>
/// Exported as NewInstance, so each resolution gets its own view model, with its own event
/// subscriptions and cancellation token.
/// </summary>
[Export(InstanceKind.NewInstance, typeof(IChartPriceAlertsToolsPanelViewModel))]
public sealed class ChartPriceAlertsToolsPanelViewModel : ViewModel, IChartPriceAlertsToolsPanelViewModel
{
    private readonly ICIdPriceAlertsRepository _cIdPriceAlertsRepository;
    private readonly ICalculatedField<bool> _isEditButtonSelectedField;
    private readonly IPriceAlertService _priceAlertService;
    private readonly IPrivateCancellationToken _privateCancellationToken;
    private readonly ISymbolRepository _symbolRepository;
    private readonly IThreadSafeChartContext _threadSafeChartContext;
    private readonly IPriceAlertDeepLinkCreator _priceAlertDeepLinkCreator;
    private readonly Mobile.ViewModels.Services.IShareLinkService _shareLinkService;
    /// <summary>
    /// Stops a second duplicate from starting while one is still awaiting, for example after
    /// repeated taps; each return path of DuplicatePriceAlert sets it back to false.
    /// </summary>
    private bool _isDuplicateInProgress;

    public ChartPriceAlertsToolsPanelViewModel(ISymbolRepository symbolRepository, IPriceAlertService priceAlertService,
        IThreadSafeChartContext threadSafeChartContext, ICIdPriceAlertsRepository cIdPriceAlertsRepository,
        IMobileRelayCommandFactory mobileRelayCommandFactory,
        IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory,
        IPriceAlertDeepLinkCreator priceAlertDeepLinkCreator, Mobile.ViewModels.Services.IShareLinkService shareLinkService)
    {
        _symbolRepository = symbolRepository;
        _priceAlertService = priceAlertService;
        _threadSafeChartContext = threadSafeChartContext;
        _cIdPriceAlertsRepository = cIdPriceAlertsRepository;
        _priceAlertDeepLinkCreator = priceAlertDeepLinkCreator;
        _shareLinkService = shareLinkService;

        // One token per instance; Dispose cancels it, which ends the symbol lookup, the add call
        // and the wait for a repository update in the duplicate flow.
        _privateCancellationToken = privateCancellationTokenFactory.Create();
        EditCommand = mobileRelayCommandFactory.Create(EditPriceAlert);
        RemoveCommand = asyncMobileRelayCommandFactory.Create(RemovePriceAlert);
        DuplicateCommand = asyncMobileRelayCommandFactory.Create(DuplicatePriceAlert);
        ShareCommand = mobileRelayCommandFactory.Create(SharePriceAlert);

        // These handlers run on the main thread, which is why every read here uses
        // MainThreadValue; Dispose removes both so the shared context no longer calls into a
        // disposed panel.
        _threadSafeChartContext.SelectedPriceScrollableItemContext.ChangedInMainThread +=
            OnSelectedPriceScrollableItemChanged;
        _threadSafeChartContext.SelectedSheetContext.ChangedInMainThread += OnSelectedSheetChanged;

        // The calculated field caches the comparison with the open sheet; OnSelectedSheetChanged
        // calls Refresh so bindings see each change.
        _isEditButtonSelectedField = CalculatedFields.CreateCalculatedField(this, nameof(IsEditButtonSelected),
            CalculateIsEditButtonSelected);
    }

    public bool IsEditButtonSelected => _isEditButtonSelectedField.Value;

    public IAsyncMobileCommand DuplicateCommand { get; }

    public IMobileCommand EditCommand { get; }

    public IAsyncMobileCommand RemoveCommand { get; }

    public IMobileCommand ShareCommand { get; }

    private void SharePriceAlert()
    {
        var priceAlertForDeepLink = GetPriceAlertForDeepLink();
        if (priceAlertForDeepLink == null)
            return;

        _shareLinkService.Share(_priceAlertDeepLinkCreator.Create(priceAlertForDeepLink));
    }

    private IPriceAlertForDeepLink? GetPriceAlertForDeepLink()
    {
        // Only a price alert selection can be shared; any other scrollable item, or no selection,
        // makes Share do nothing.
        if (_threadSafeChartContext.SelectedPriceScrollableItemContext.MainThreadValue is not IPriceAlert priceAlert)
            return null;

        return new PriceAlertForDeepLink(priceAlert);
    }

    private bool CalculateIsEditButtonSelected()
    {
        return _threadSafeChartContext.SelectedSheetContext.MainThreadValue == ChartSheetKind.EditPriceAlert;
    }

    private void OnSelectedPriceScrollableItemChanged()
    {
        // Closes the edit sheet when the selection moves off a price alert, so the editor is not
        // left open with no alert to edit.
        if (_threadSafeChartContext.SelectedPriceScrollableItemContext.MainThreadValue is not IPriceAlert &&
            _threadSafeChartContext.SelectedSheetContext.MainThreadValue == ChartSheetKind.EditPriceAlert)
            _threadSafeChartContext.SelectedSheetContext.SetValue(null);
    }

    private void OnSelectedSheetChanged()
    {
        _isEditButtonSelectedField.Refresh();
    }

    private void EditPriceAlert()
    {
        // Toggle: pressing Edit while the edit sheet is open sets the sheet to null, otherwise it
        // opens the edit sheet.
        _threadSafeChartContext.SelectedSheetContext.SetValue(_threadSafeChartContext.SelectedSheetContext
            .MainThreadValue == ChartSheetKind.EditPriceAlert
            ? null
            : ChartSheetKind.EditPriceAlert);
    }

    private async Task RemovePriceAlert()
    {
        if (_threadSafeChartContext.SelectedPriceScrollableItemContext.MainThreadValue is not IPriceAlert priceAlert)
            return;

        // Uses PublicCancellationToken.None, so disposing the view model does not cancel a removal
        // that has already started.
        await _priceAlertService.RemovePriceAlertAsync(priceAlert, PublicCancellationToken.None);
    }

    private async Task DuplicatePriceAlert()
    {
        if (_isDuplicateInProgress)
            return;
        _isDuplicateInProgress = true;

        if (_threadSafeChartContext.SelectedPriceScrollableItemContext.MainThreadValue
            is not IPriceAlert selectedPriceAlert)
        {
            _isDuplicateInProgress = false;
            return;
        }

        // Computed before any await, so the offset uses the chart scale at the moment of the tap.
        var newPriceAlertPrice = CalculateNewPriceAlertPrice(selectedPriceAlert);

        var symbol = await TryToGetSymbolAsync(selectedPriceAlert.SymbolName, _privateCancellationToken.PublicToken)
            .HandleCancellationForNullable();
        if (symbol is null)
        {
            _isDuplicateInProgress = false;
            return;
        }

        // Rounds to the symbol's digit count, e.g. 100.437 with 2 digits becomes 100.44;
        // decimal.Round sends exact midpoints to the even digit.
        var price = decimal.Round(newPriceAlertPrice, symbol.DigitsInfo.Digits);

        // The copy keeps the original's symbol, quote type, condition and ShowAlert, takes the
        // shifted price, and passes an empty string as the fifth argument.
        var priceAlertId = await _priceAlertService.AddPriceAlertAsync(selectedPriceAlert.SymbolName,
            selectedPriceAlert.QuoteType, selectedPriceAlert.ConditionType, price, string.Empty,
            selectedPriceAlert.ShowAlert, _privateCancellationToken.PublicToken).HandleCancellationForValueTypeResult();

        if (priceAlertId is null)
        {
            _isDuplicateInProgress = false;
            return;
        }

        // The new id may not be listed in the repository yet, so selecting it can involve waiting
        // for an update.
        await TryToSelectNewPriceAlert(priceAlertId.Value);

        _isDuplicateInProgress = false;
    }

    private decimal CalculateNewPriceAlertPrice(IPriceAlert selectedPriceAlert)
    {
        var delta = GetDeltaPriceForDuplicatePriceAlert();
        // Moves the copy further in the direction the alert watches: with a delta of 0.4, a
        // GreaterThan alert at 100 is copied at 100.4, and an alert with any other condition at
        // 99.6.
        var sign = selectedPriceAlert.ConditionType == ConditionType.GreaterThan ? 1 : -1;

        return selectedPriceAlert.Price + (sign * delta);
    }

    private decimal GetDeltaPriceForDuplicatePriceAlert()
    {
        // The constant goes through ToPixels and is multiplied by the main panel's price per
        // pixel, giving a price distance; e.g. 40 pixels at 0.01 per pixel gives 0.4.
        const double deltaAsScale = 20;
        var priceBetweenPixels = _threadSafeChartContext.MainPanelPixelPriceContext.MainThreadValue;
        var deltaAsPixel = deltaAsScale.ToPixels();

        return (priceBetweenPixels * deltaAsPixel).ToDecimal();
    }

    private async Task<ISymbol?> TryToGetSymbolAsync(string symbolName, IPublicCancellationToken cancellationToken)
    {
        // Waits for the repository to be ready before the lookup; a null SymbolModel is returned
        // as is and makes DuplicatePriceAlert stop.
        await _symbolRepository.ReadyAsync(cancellationToken);
        var promiseResult = await _symbolRepository.GetSymbolModelByName(symbolName, cancellationToken);
        var symbol = promiseResult.SymbolModel;

        return symbol;
    }

    private async Task TryToSelectNewPriceAlert(long priceAlertId)
    {
        // First tries without waiting, in case the repository already lists the new alert.
        var priceAlert = TryToGetPriceAlertById(priceAlertId);
        if (priceAlert != null)
        {
            _threadSafeChartContext.SelectedPriceScrollableItemContext.SetValue(priceAlert);
            return;
        }

        // Otherwise waits for one repository update and looks again once; if the alert is still
        // missing nothing is selected, and once Dispose has canceled the token no selection is
        // made.
        await _cIdPriceAlertsRepository.UpdatedAsync(_privateCancellationToken.PublicToken).HandleCancellation();
        if (_privateCancellationToken.IsCanceled)
            return;

        priceAlert = TryToGetPriceAlertById(priceAlertId);
        if (priceAlert == null)
            return;

        _threadSafeChartContext.SelectedPriceScrollableItemContext.SetValue(priceAlert);
    }

    private IPriceAlert? TryToGetPriceAlertById(long id)
    {
        // Linear search by id; returns null when no listed alert has that id.
        return _cIdPriceAlertsRepository.Notifications.FirstOrDefault(alert => alert.Id == id);
    }

    public override void Dispose()
    {
        _threadSafeChartContext.SelectedPriceScrollableItemContext.ChangedInMainThread -=
            OnSelectedPriceScrollableItemChanged;
        _threadSafeChartContext.SelectedSheetContext.ChangedInMainThread -= OnSelectedSheetChanged;
        // Cancels a duplicate flow that is still awaiting, so it never selects an alert on a
        // disposed panel.
        _privateCancellationToken.TryCancel();

        RemoveCommand.Dispose();
        DuplicateCommand.Dispose();
        EditCommand.Dispose();
        ShareCommand.Dispose();

        base.Dispose();
    }
}
