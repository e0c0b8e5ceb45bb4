/*
 * Contract for the invited traders tab, a page backed by web content. The view writes back the
 * current address and whether it can go back. The tab offers a go-back interaction, a help
 * address, a badge text, and activation and deactivation hooks.
 */
using System;
using System.Threading.Tasks;
using Core.Binding.Interaction;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.CId.Configurations;
using Mobile.Domain.Localization;
using Mobile.Domain.Repositories;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Controls.WebView;
using Mobile.ViewModels.Services.Analytic;
using Mobile.Domain.Async;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.Invite.InvitedTraders
{
    public interface IInvitedTradersTabViewModel : IInviteTabViewModel, INotifyPropertyChanged, IDisposable
    {
        string AnalyticScreenId { get; }
        string Title { get; }
        /// <summary>
        /// May be null, unlike CurrentUrl on the settings tab.
        /// </summary>
        string? CurrentUrl { get; set; }
        bool CanGoBack { get; set; }
        IViewInteraction GoBackViewInteraction { get; }
        string HelpUrl { get; }
        string BadgeText { get; }
        void OnActivated();
        void OnDeactivated();
    }
}
