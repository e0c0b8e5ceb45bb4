/*
 * Contract for the invite settings tab, which is both a tab and a web view container. The view
 * writes back the current address and whether back navigation is possible. The tab offers a
 * go-back interaction, a help address and a token refresh call.
 */
using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.Invite.Settings;

using System;
using System.Threading.Tasks;
using Base.Tabs;
using Core.Binding.Interaction;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Domain.Async;
using Domain.Application.Ready;
using Domain.CId.Configurations;
using Domain.Localization;
using LocalizedStrings;
using Services.Navigation;
using Mobile.ViewModels.ValueSources;

public interface ISettingsTabViewModel : IInviteTabViewModel, ITabViewModel, Mobile.ViewModels.Controls.WebView.IWebViewContainer, INotifyPropertyChanged, IDisposable
{
    string AnalyticScreenId { get; }
    string Title { get; }
    string CurrentUrl { get; set; }
    bool CanGoBack { get; set; }
    IViewInteraction GoBackViewInteraction { get; }
    string HelpUrl { get; }
    void RefreshToken();
}
