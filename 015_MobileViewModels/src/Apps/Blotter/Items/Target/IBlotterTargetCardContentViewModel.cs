/*
 * Content of a target blotter card: story title, summary, term and image, an optional trade view
 * model, and commands for details and settings.
 */
using System;
using Mobile.ViewModels.Apps.TradeApp.Autochartists;
using Mobile.ViewModels.Chart.Targets.Common.Trade;
using Mobile.ViewModels.Commands.Navigation;

namespace Mobile.ViewModels.Apps.Blotter.Items.Target;

public interface IBlotterTargetCardContentViewModel : IDisposable
{
    /// <summary>
    /// Nullable, so callers must handle a card that has no trade view model.
    /// </summary>
    ITargetTradeViewModel? TradeViewModel { get; }
        
    string StorySummary { get; }

    string StoryTitle { get; }

    IImageViewModel ImageViewModel { get; }

    string Term { get; }

    INavigationCommand ShowDetailsCommand { get; }
    
    INavigationCommand ShowSettingsCommand { get; }

    /// <summary>
    /// The only settable member, so on-screen state is pushed in from outside rather than computed
    /// here.
    /// </summary>
    bool IsInVisibleArea { get; set; }
}
