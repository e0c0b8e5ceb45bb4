using System;
using Core.Container;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.Search;

/// <summary>
/// One shared flag, so the search button and the search field always agree. SearchToggled is
/// raised only on a real change.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IStrategySearchModeService))]
public sealed class StrategySearchModeService : IStrategySearchModeService
{
    private bool _isOn;

    public bool IsOn
    {
        get => _isOn;
        set
        {
            if (_isOn == value)
            {
                return;
            }

            _isOn = value;
            SearchToggled.Raise();
        }
    }

    public event Action SearchToggled;
}
