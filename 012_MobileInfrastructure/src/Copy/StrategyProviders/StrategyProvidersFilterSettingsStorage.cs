/*
 * Holds the current strategy-provider filter and sorting settings as one value, resets them to
 * fixed defaults on construction and on sign-out, and notifies listeners when a new, unequal value
 * is applied. Settings and sorting share the same object; the two apply methods differ only in
 * which event they raise and in the null check.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Connection;
using Mobile.Domain.Copy.Roi;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Copy.StrategyProviders.Filter;
using Mobile.Domain.Copy.StrategyProviders.Filter.Options;

namespace Mobile.Infrastructure.Copy.StrategyProviders;

[Export(InstanceKind.Singleton, typeof(IStrategyProvidersFilterSettingsStorage))]
public class StrategyProvidersFilterSettingsStorage : IStrategyProvidersFilterSettingsStorage, IDisposable
{
    private readonly ICIdMainConnectionStatusProvider _cIdMainConnectionStatusProvider;
    private IStrategyProvidersFilterSettings _currentSettings;

    public StrategyProvidersFilterSettingsStorage(ICIdMainConnectionStatusProvider cIdMainConnectionStatusProvider)
    {
        _cIdMainConnectionStatusProvider = cIdMainConnectionStatusProvider;
        // The handler is subscribed before the first reset, and Dispose removes it.
        _cIdMainConnectionStatusProvider.SignedOut += CleanSettings;
        CleanSettings();
    }

    public IStrategyProvidersFilterSettings CurrentSettings
    {
        get => _currentSettings;
        private set
        {
            ThreadAssert.IsMain();
            _currentSettings = value;
        }
    }

    public event Action? SettingsChanged;

    public event Action? SortingChanged;

    public void ApplySettings(IStrategyProvidersFilterSettings settings)
    {
        ThreadAssert.IsMain();

        settings.NotNull();

        // Applying settings equal to the current ones does nothing, so reapplying the same value
        // raises no event.
        if (settings.Equals(CurrentSettings))
        {
            return;
        }

        CurrentSettings = settings;
        SettingsChanged.Raise();
    }

    public void ApplySorting(IStrategyProvidersFilterSettings settings)
    {
        ThreadAssert.IsMain();

        // Equality is decided by calling Equals on the argument, so the argument must not be null
        // here; unlike ApplySettings, this method has no NotNull check.
        if (settings.Equals(CurrentSettings))
        {
            return;
        }

        CurrentSettings = settings;
        SortingChanged.Raise();
    }

    private void CleanSettings()
    {
        // This writes the field directly, so the setter's main-thread assertion is bypassed, and
        // neither SettingsChanged nor SortingChanged is raised on sign-out.
        _currentSettings = new ImmutableStrategyProvidersFilterSettings(
            StrategyProviderAccountType.Investor,
            StrategyAge.All,
            StrategyRoi.All,
            StrategyRoiPeriod.Monthly,
            StrategyFollowersAmount.All,
            StrategyFundsInManagement.All,
            StrategyProvidersSortingType.FundsInManagement,
            string.Empty,
            10m,
            10m,
            30m);
    }

    public void Dispose()
    {
        _cIdMainConnectionStatusProvider.SignedOut -= CleanSettings;
    }
}
