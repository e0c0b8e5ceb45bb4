/*
 * Chooses which onboarding ribbon item to show, and whether the ribbon is visible at all, from two
 * value sources: a ribbon state and a force-hide flag. The constructor creates each item view
 * model once and keeps it in a map keyed by state. The current item is a lookup of the current
 * state in that map, and visibility combines the flag with the state. Invalidated events from the
 * two sources drive Refresh calls on the calculated fields. Dispose detaches those handlers and
 * then disposes what this class created.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.FluidOnBoardingRibbon.Infrastructure;
using Mobile.ViewModels.FluidOnBoardingRibbon.Items;
using Mobile.ViewModels.FluidOnBoardingRibbon.Items.AppleHiddenEmailForbidden;
using Mobile.ViewModels.FluidOnBoardingRibbon.Items.DepositNow;
using Mobile.ViewModels.FluidOnBoardingRibbon.Items.OAuthRibbonRule;
using Mobile.ViewModels.FluidOnBoardingRibbon.Items.SwitchToLiveAccount;

namespace Mobile.ViewModels.FluidOnBoardingRibbon;

[Export(withPublicInterfaces: typeof(IFluidOnBoardingRibbonViewModel))]
public sealed class FluidOnBoardingRibbonViewModel : ViewModel, IFluidOnBoardingRibbonViewModel
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(FluidOnBoardingRibbonViewModel));

    /// <summary>
    /// Holds one item per ribbon state, built once up front. None maps to null, so CurrentViewModel
    /// is null when there is no ribbon. A state missing from this map would make the lookup in the
    /// current-view-model field throw KeyNotFoundException.
    /// </summary>
    private readonly Dictionary<FluidOnboardingRibbonState, IFluidOnBoardingItemViewModel?> _viewModelForStateDictionary;

    private readonly ICalculatedField<IFluidOnBoardingItemViewModel?> _currentViewModelField;

    private readonly ICalculatedField<bool> _isRibbonVisibleField;
    /// <summary>
    /// This source is injected and only subscribed to. Dispose does not dispose it, unlike the
    /// state source, which this class creates through its factory.
    /// </summary>
    private readonly IForceHideFluidOnboardingRibbonValueSource _forceHideFluidOnBoardingRibbonValueSource;
    private readonly IFluidOnBoardingRibbonStateValueSource _stateValueSource;

    public FluidOnBoardingRibbonViewModel(
        Func<IFluidOnBoardingSwitchToLiveAccountViewModel> fluidOnBoardingSwitchToLiveAccountViewModelFactory,
        Func<IFluidOnBoardingDepositNowViewModel> fluidOnBoardingDepositNowViewModelFactory,
        Func<IFluidOnBoardingRibbonStateValueSource> fluidOnBoardingRibbonStateValueSourceFactory,
        Func<IAppleHiddenEmailViewModel> appleHiddenEmailViewModelFactory,
        Func<IFluidOnBoardingOAuthRibbonRuleViewModel> fluidOnBoardingOAuthRibbonRuleViewModelFactory,
        IForceHideFluidOnboardingRibbonValueSource forceHideFluidOnBoardingRibbonValueSource)
    {
        _forceHideFluidOnBoardingRibbonValueSource = forceHideFluidOnBoardingRibbonValueSource;
        _forceHideFluidOnBoardingRibbonValueSource.Invalidated += ForceHideFluidOnBoardingRibbonValueSourceOnInvalidated;

        _viewModelForStateDictionary = new Dictionary<FluidOnboardingRibbonState, IFluidOnBoardingItemViewModel?>
        {
            { FluidOnboardingRibbonState.RibbonAppleHiddenAccountUsedIssue, appleHiddenEmailViewModelFactory() },
            { FluidOnboardingRibbonState.RibbonRuleFromProtoCIDGetInAppRibbonRes, fluidOnBoardingOAuthRibbonRuleViewModelFactory() },
            { FluidOnboardingRibbonState.SwitchToLiveAccount, fluidOnBoardingSwitchToLiveAccountViewModelFactory() },
            { FluidOnboardingRibbonState.DepositNow, fluidOnBoardingDepositNowViewModelFactory() },
            { FluidOnboardingRibbonState.None, null }
        };

        _stateValueSource = fluidOnBoardingRibbonStateValueSourceFactory();

        // The ribbon is visible only when it is not force-hidden and the state is not None. For
        // example, flag false and state DepositNow gives true. Flag true hides the ribbon even
        // though CurrentViewModel still returns the DepositNow item.
        _isRibbonVisibleField = CalculatedFields.CreateCalculatedField(this, nameof(IsRibbonVisible), () =>
                                                                                                     {
                                                                                                        return (_forceHideFluidOnBoardingRibbonValueSource.Value == false)
                                                                                                               && _stateValueSource.Value is not FluidOnboardingRibbonState.None;
                                                                                                    });

        _currentViewModelField = CalculatedFields.CreateCalculatedField(this, nameof(CurrentViewModel), () => _viewModelForStateDictionary[_stateValueSource.Value]);

        // This handler is subscribed last, after both calculated fields exist, because
        // OnStateInvalidated refreshes both of them.
        _stateValueSource.Invalidated += OnStateInvalidated;
    }

    public bool IsRibbonVisible => _isRibbonVisibleField.Value;
    public IFluidOnBoardingItemViewModel? CurrentViewModel => _currentViewModelField.Value;

    /// <summary>
    /// The force-hide flag only affects visibility and plays no part in choosing the item, so the
    /// current item field is not refreshed here.
    /// </summary>
    private void ForceHideFluidOnBoardingRibbonValueSourceOnInvalidated()
    {
        _isRibbonVisibleField.Refresh();
    }

    /// <summary>
    /// A state change can alter both the selected item and visibility, so both fields are
    /// refreshed.
    /// </summary>
    private void OnStateInvalidated()
    {
        _currentViewModelField.Refresh();
        _isRibbonVisibleField.Refresh();
    }

    public override void Dispose()
    {
        _logger.Info($"Dispose {nameof(FluidOnBoardingRibbonViewModel)}. HashCode: {GetHashCode()}");

        // The handlers come off first. Then the state source this class created and the item view
        // models held in the map are disposed.
        _stateValueSource.Invalidated -= OnStateInvalidated;
        _forceHideFluidOnBoardingRibbonValueSource.Invalidated -= ForceHideFluidOnBoardingRibbonValueSourceOnInvalidated;

        _stateValueSource.Dispose();

        _viewModelForStateDictionary.Values.DisposeAllDisposable();

        base.Dispose();
    }
}
