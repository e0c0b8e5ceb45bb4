/*
 * Settings screen view model for one symbol's targets, exposing the DisplayAllSupportResistances
 * switch. The switch lives in a thread-safe field seeded from ITargetSettingsService, and values
 * set through the property reach the service through the field's callback. The screen reports
 * itself opened to the full-screen chart screens service on construction and closed on Dispose, so
 * each instance has to be disposed once to keep that pairing.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Symbols;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Targets.Common.Settings;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Application;

namespace Mobile.ViewModels.Chart.Targets.TradingCentral.Settings;

[Export(InstanceKind.templatePerDependency, typeof(ITargetSettingsViewModel))]
public sealed class TargetSettingsViewModel : ViewModel, ITargetSettingsViewModel
{
    private readonly IThreadSafeField<bool> _displayAllSupportResistancesMutable;

    private readonly IOpenedFromFullScreenChartScreensService _openedFromFullScreenChartScreensService;

    private readonly ITargetSettingsService _targetSettingsService;

    public TargetSettingsViewModel(ISymbol symbolModel, ITargetSettingsService targetSettingsService, IOpenedFromFullScreenChartScreensService openedFromFullScreenChartScreensService)
    {
        _targetSettingsService = targetSettingsService;
        _openedFromFullScreenChartScreensService = openedFromFullScreenChartScreensService;
        // Title is two localized strings joined by the dash format: the target settings caption
        // and the symbol name.
        Title = string.Format(MobileStrings.TwoStringsDividedByDash, MobileStrings.TargetSettings, symbolModel.Name);

        _displayAllSupportResistancesMutable = ThreadSafeFields.CreateMutable(this, _targetSettingsService.DisplayAllSupportResistances, UpdateDisplayAllSupportResistances);

        _openedFromFullScreenChartScreensService.NotifyScreenOpened(this);
    }

    public bool DisplayAllSupportResistances
    {
        get => _displayAllSupportResistancesMutable.Get();
        set => _displayAllSupportResistancesMutable.Set(value, nameof(DisplayAllSupportResistances));
    }

    public string Title { get; }

    /// <summary>
    /// The analytics identifier is the class name, so renaming the class changes the reported
    /// screen id.
    /// </summary>
    public string AnalyticScreenId => nameof(TargetSettingsViewModel);

    private void UpdateDisplayAllSupportResistances(bool value) => _targetSettingsService.DisplayAllSupportResistances = value;

    public override void Dispose()
    {
        _openedFromFullScreenChartScreensService.NotifyScreenClosed(this);
        _displayAllSupportResistancesMutable.Dispose();

        base.Dispose();
    }
}
