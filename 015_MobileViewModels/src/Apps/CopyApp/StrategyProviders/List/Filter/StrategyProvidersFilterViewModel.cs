/*
 * Backs the filter page. It builds one fixed set of option view models per criterion, seeds the
 * selections and the three fee limits from the stored filter settings, and lets the view change
 * them through setters that raise PropertyChanged only on a real change. Apply reads the stored
 * settings again and builds a new immutable settings object from the page's selections plus the
 * stored sorting and search text. It hands that object to the storage and closes the page. The
 * option view models and the command are created here and disposed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Copy.Roi;
using Mobile.Domain.Copy.StrategyProviders.Filter;
using Mobile.Domain.Copy.StrategyProviders.Filter.Options;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.ListOption;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.Filter;

/// <summary>
/// The page that filters the strategy list. It opens with the filter in use, lets the user change
/// each criterion, and Apply stores the new filter (keeping the list's sorting and search text) and
/// closes the page. Leaving without Apply changes nothing.
/// </summary>
[Export(InstanceKind.Transient, typeof(StrategyProvidersFilterViewModel), typeof(IStrategyProvidersFilterViewModel))]
public sealed class StrategyProvidersFilterViewModel : PageViewModel<object>, IStrategyProvidersFilterViewModel
{
    private readonly INavigationService _navigationService;
    /// <summary>
    /// Source of the starting values and sink for Apply; it is read twice, once at construction and
    /// once at Apply.
    /// </summary>
    private readonly IStrategyProvidersFilterSettingsStorage _settingsStorage;

    /// <summary>
    /// Each selection starts as one of the option instances in the matching list, found by Find.
    /// </summary>
    private IListOptionViewModelWithValue<StrategyProviderAccountType> _selectedAccountType;
    private IListOptionViewModelWithValue<StrategyAge> _selectedAge;
    private IListOptionViewModelWithValue<StrategyRoi> _selectedRoi;
    private IListOptionViewModelWithValue<StrategyRoiPeriod> _selectedRoiPeriod;
    private IListOptionViewModelWithValue<StrategyFollowersAmount> _selectedFollowersAmount;
    private IListOptionViewModelWithValue<StrategyFundsInManagement> _selectedFundsInManagement;
    private decimal _commissionRate;
    private decimal _managementFee;
    private decimal _performanceFee;

    public StrategyProvidersFilterViewModel(IMainThreadDispatcher mainThreadDispatcher,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory,
        IValidationAdapterFactory validationAdapterFactory,
        IStrategyProvidersFilterSettingsStorage settingsStorage,
        IListOptionViewModelsFactory listOptionViewModelsFactory,
        INavigationService navigationService)
        : base(mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory)
    {
        _settingsStorage = settingsStorage;
        _navigationService = navigationService;

        // Labels are passed as lambdas rather than strings, so the factory decides when to read
        // the localized text. The first entry of every list is the catch-all option that Find
        // falls back to.
        AccountTypes = new[]
        {
            listOptionViewModelsFactory.Create(() => MobileStrings.All, StrategyProviderAccountType.All),
            listOptionViewModelsFactory.Create(() => MobileStrings.Demo, StrategyProviderAccountType.Demo),
            listOptionViewModelsFactory.Create(() => MobileStrings.Live, StrategyProviderAccountType.Live)
        };
        Ages = new[]
        {
            listOptionViewModelsFactory.Create(() => MobileStrings.All, StrategyAge.Any),
            listOptionViewModelsFactory.Create(() => "> " + MobileStrings.OneWeek, StrategyAge.MoreThanOneWeek),
            listOptionViewModelsFactory.Create(() => "> " + MobileStrings.OneMonth, StrategyAge.MoreThanOneMonth),
            listOptionViewModelsFactory.Create(() => "> " + MobileStrings.ThreeMonths, StrategyAge.MoreThanThreeMonths),
            listOptionViewModelsFactory.Create(() => "> " + MobileStrings.SixMonths, StrategyAge.MoreThanSixMonths),
            listOptionViewModelsFactory.Create(() => "> " + MobileStrings.OneYear, StrategyAge.MoreThanOneYear)
        };
        // The percent labels are literals; only the enum value goes into the settings.
        Rois = new[]
        {
            listOptionViewModelsFactory.Create(() => MobileStrings.All, StrategyRoi.Any),
            listOptionViewModelsFactory.Create(() => "> 0%", StrategyRoi.MoreThanZeroPercent),
            listOptionViewModelsFactory.Create(() => "> 5%", StrategyRoi.MoreThanFivePercents),
            listOptionViewModelsFactory.Create(() => "> 10%", StrategyRoi.MoreThanTenPercents),
            listOptionViewModelsFactory.Create(() => "> 15%", StrategyRoi.MoreThanFifteenPercents),
            listOptionViewModelsFactory.Create(() => "> 25%", StrategyRoi.MoreThanTwentyFiveFivePercents),
            listOptionViewModelsFactory.Create(() => "> 50%", StrategyRoi.MoreThanFiftyPercents)
        };
        RoiPeriods = new[]
        {
            listOptionViewModelsFactory.Create(() => MobileStrings.All, StrategyRoiPeriod.All),
            listOptionViewModelsFactory.Create(() => MobileStrings.Period_1D, StrategyRoiPeriod.OneDay),
            listOptionViewModelsFactory.Create(() => MobileStrings.Period_1W, StrategyRoiPeriod.OneWeek),
            listOptionViewModelsFactory.Create(() => MobileStrings.Period_1M, StrategyRoiPeriod.OneMonth),
            listOptionViewModelsFactory.Create(() => MobileStrings.Period_3M, StrategyRoiPeriod.ThreeMonths),
            listOptionViewModelsFactory.Create(() => MobileStrings.Period_6M, StrategyRoiPeriod.SixMonths),
            listOptionViewModelsFactory.Create(() => MobileStrings.Period_1Y, StrategyRoiPeriod.OneYear)
        };
        // FromZero carries the All label, so it serves as the catch-all first entry.
        FollowersAmounts = new[]
        {
            listOptionViewModelsFactory.Create(() => MobileStrings.All, StrategyFollowersAmount.FromZero),
            listOptionViewModelsFactory.Create(() => FormatAtLeast(10), StrategyFollowersAmount.FromTen),
            listOptionViewModelsFactory.Create(() => FormatAtLeast(50), StrategyFollowersAmount.FromFifty),
            listOptionViewModelsFactory.Create(() => FormatAtLeast(100), StrategyFollowersAmount.FromOneHundred),
            listOptionViewModelsFactory.Create(() => FormatAtLeast(250), StrategyFollowersAmount.FromTwoHundredAndFifty),
            listOptionViewModelsFactory.Create(() => FormatAtLeast(500), StrategyFollowersAmount.FromFiveHundred)
        };
        // Labels come from FormatAtLeast, so 1_000_000 reads as ≥ 1,000,000 under an English
        // culture.
        FundsInManagementOptions = new[]
        {
            listOptionViewModelsFactory.Create(() => MobileStrings.All, StrategyFundsInManagement.FromZero),
            listOptionViewModelsFactory.Create(() => FormatAtLeast(1_000), StrategyFundsInManagement.FromOneThousand),
            listOptionViewModelsFactory.Create(() => FormatAtLeast(10_000), StrategyFundsInManagement.FromTenThousand),
            listOptionViewModelsFactory.Create(() => FormatAtLeast(50_000), StrategyFundsInManagement.FromFiftyThousand),
            listOptionViewModelsFactory.Create(() => FormatAtLeast(100_000), StrategyFundsInManagement.FromOneHundredThousand),
            listOptionViewModelsFactory.Create(() => FormatAtLeast(500_000), StrategyFundsInManagement.FromFiveHundredThousand),
            listOptionViewModelsFactory.Create(() => FormatAtLeast(1_000_000), StrategyFundsInManagement.FromOneMillion)
        };

        // The page opens on the filter in use. The fields are written directly, bypassing the
        // setters, so no PropertyChanged fires during construction.
        var settings = _settingsStorage.CurrentSettings;
        // A stored value missing from a list selects that list's first entry instead of leaving
        // the selection null.
        _selectedAccountType = Find(AccountTypes, settings.AccountType);
        _selectedAge = Find(Ages, settings.Age);
        _selectedRoi = Find(Rois, settings.Roi);
        _selectedRoiPeriod = Find(RoiPeriods, settings.RoiPeriod);
        _selectedFollowersAmount = Find(FollowersAmounts, settings.FollowersAmount);
        _selectedFundsInManagement = Find(FundsInManagementOptions, settings.FundsInManagement);
        _commissionRate = settings.CommissionRate;
        _managementFee = settings.ManagementFee;
        _performanceFee = settings.PerformanceFee;

        ApplyCommand = new MobileRelayCommand(Apply);
    }

    public override string Title => MobileStrings.StrategyProvidersFilterViewModel_FilterStrategies;

    public override string AnalyticScreenId => "StrategyProvidersFilter";

    public IReadOnlyList<IListOptionViewModelWithValue<StrategyProviderAccountType>> AccountTypes { get; }

    public IListOptionViewModelWithValue<StrategyProviderAccountType> SelectedAccountType
    {
        get => _selectedAccountType;
        // All six selection setters share SetOption, so null from the view keeps the old choice
        // and re-selecting the same instance raises nothing.
        set => SetOption(ref _selectedAccountType, value, nameof(SelectedAccountType));
    }

    public IReadOnlyList<IListOptionViewModelWithValue<StrategyAge>> Ages { get; }

    public IListOptionViewModelWithValue<StrategyAge> SelectedAge
    {
        get => _selectedAge;
        set => SetOption(ref _selectedAge, value, nameof(SelectedAge));
    }

    public IReadOnlyList<IListOptionViewModelWithValue<StrategyRoi>> Rois { get; }

    public IListOptionViewModelWithValue<StrategyRoi> SelectedRoi
    {
        get => _selectedRoi;
        set => SetOption(ref _selectedRoi, value, nameof(SelectedRoi));
    }

    public IReadOnlyList<IListOptionViewModelWithValue<StrategyRoiPeriod>> RoiPeriods { get; }

    public IListOptionViewModelWithValue<StrategyRoiPeriod> SelectedRoiPeriod
    {
        get => _selectedRoiPeriod;
        set => SetOption(ref _selectedRoiPeriod, value, nameof(SelectedRoiPeriod));
    }

    public IReadOnlyList<IListOptionViewModelWithValue<StrategyFollowersAmount>> FollowersAmounts { get; }

    public IListOptionViewModelWithValue<StrategyFollowersAmount> SelectedFollowersAmount
    {
        get => _selectedFollowersAmount;
        set => SetOption(ref _selectedFollowersAmount, value, nameof(SelectedFollowersAmount));
    }

    public IReadOnlyList<IListOptionViewModelWithValue<StrategyFundsInManagement>> FundsInManagementOptions { get; }

    public IListOptionViewModelWithValue<StrategyFundsInManagement> SelectedFundsInManagement
    {
        get => _selectedFundsInManagement;
        set => SetOption(ref _selectedFundsInManagement, value, nameof(SelectedFundsInManagement));
    }

    public decimal CommissionRate
    {
        get => _commissionRate;
        // All three fee setters share SetFee, so a negative entry is stored as 0.
        set => SetFee(ref _commissionRate, value, nameof(CommissionRate));
    }

    public decimal ManagementFee
    {
        get => _managementFee;
        set => SetFee(ref _managementFee, value, nameof(ManagementFee));
    }

    public decimal PerformanceFee
    {
        get => _performanceFee;
        set => SetFee(ref _performanceFee, value, nameof(PerformanceFee));
    }

    public IMobileCommand ApplyCommand { get; }

    /// <summary>
    /// Sorting and search text belong to the list, not to this page, so they are taken over from
    /// the settings in use.
    /// </summary>
    private void Apply()
    {
        // Read now rather than at construction, so sorting or search text changed after the page
        // opened is kept, not overwritten.
        var current = _settingsStorage.CurrentSettings;
        // The arguments are positional. The three decimals share a type, so swapping
        // CommissionRate, ManagementFee or PerformanceFee would still compile.
        _settingsStorage.ApplySettings(new ImmutableStrategyProvidersFilterSettings(
            SelectedAccountType.Value,
            SelectedAge.Value,
            SelectedRoi.Value,
            SelectedRoiPeriod.Value,
            SelectedFollowersAmount.Value,
            SelectedFundsInManagement.Value,
            current.SortingType,
            current.SearchText,
            CommissionRate,
            ManagementFee,
            PerformanceFee));

        // The close comes after ApplySettings, so if storing throws, the page stays open.
        _navigationService.TryDisposeAndClose(this);
    }

    /// <summary>
    /// Compares by reference, not by Value, because the options are fixed instances built in the
    /// constructor. A different instance carrying the same Value would still count as a change.
    /// </summary>
    private void SetOption<T>(ref IListOptionViewModelWithValue<T> field, IListOptionViewModelWithValue<T> value, string propertyName)
    {
        // A picker may hand back null when it is closed without a choice; the selection stays.
        if (value == null || ReferenceEquals(field, value))
        {
            return;
        }

        field = value;
        RaisePropertyChanged(propertyName);
    }

    /// <summary>
    /// Fees are upper limits and cannot be negative.
    /// </summary>
    private void SetFee(ref decimal field, decimal value, string propertyName)
    {
        // Example: -2.5 becomes 0 and 1.25 stays 1.25. If the field already holds 0, entering -4
        // raises no PropertyChanged because the clamped value equals it.
        value = Math.Max(0m, value);
        if (field == value)
        {
            return;
        }

        field = value;
        RaisePropertyChanged(propertyName);
    }

    private static IListOptionViewModelWithValue<T> Find<T>(IReadOnlyList<IListOptionViewModelWithValue<T>> options, T value)
    {
        // Matching uses the default equality for T, so enum values compare by value. With no
        // match, the first option is used, and an empty list would throw.
        return options.FirstOrDefault(option => EqualityComparer<T>.Default.Equals(option.Value, value)) ?? options[0];
    }

    private static string FormatAtLeast(int amount)
    {
        // N0 groups thousands with the current culture's separator and drops decimals: 10000 gives
        // ≥ 10,000 under en-US.
        return "≥ " + amount.ToString("N0");
    }

    public override void Dispose()
    {
        // Disposes everything the constructor created: the command and every option in the six
        // lists.
        ApplyCommand.Dispose();
        AccountTypes.DisposeAll();
        Ages.DisposeAll();
        Rois.DisposeAll();
        RoiPeriods.DisposeAll();
        FollowersAmounts.DisposeAll();
        FundsInManagementOptions.DisposeAll();
        base.Dispose();
    }
}
