/*
 * Describes the algo app page. Its web view address lives in UrlViewModel, which
 * AlgoAppSearchToolbarItemViewModel writes search addresses into. The page also carries toolbar
 * items, back handling, help and menu visibility. HideMenus and ToolbarItems each come with a
 * change event, HideMenusChanged and ToolbarItemsChanged. GoBackViewInteraction and
 * ResetAllWebViewHistoryViewInteraction are exposed for the view. The page is disposable and
 * navigable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using Core.Binding.Core;
using Core.Binding.Interaction;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Application.Themes;
using Mobile.Domain.Plugin;
using Mobile.Domain.Services.App;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Browser;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Validation;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.Algo
{
    public interface IAlgoAppViewModel : INavigatableViewModel, IDisposable
    {
        bool IsSecondInitializationAllowed { get; }
        bool CanGoBack { get; set; }
        IViewInteraction GoBackViewInteraction { get; }
        string Title { get; }
        string AnalyticScreenId { get; }
        bool HideMenus { get; }
        bool IsHelpEnable { get; }
        IMobileCommand HelpCommand { get; }
        event Action HideMenusChanged;
        void HandleBackPressed();
        IViewInteraction ResetAllWebViewHistoryViewInteraction { get; }
        IReadOnlyCollection<IToolbarItemViewModel> ToolbarItems { get; }
        IAlgoAppUrlViewModel UrlViewModel { get; }
        event Action ToolbarItemsChanged;
    }
}
