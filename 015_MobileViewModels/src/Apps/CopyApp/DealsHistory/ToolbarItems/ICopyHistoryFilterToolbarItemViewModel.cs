/*
 * A history filter shown as a tab toolbar item. It adds a kind and a title to
 * IToolbarItemViewModel and can be disposed, so it can sit in a tab's toolbar collection.
 */
using System;
using Mobile.ViewModels.Base.TabToolbarItems;

namespace Mobile.ViewModels.Apps.CopyApp.DealsHistory.ToolbarItems
{
    using Base.TabToolbarItems;
    using Mobile.LocalizedStrings;
    using Core.Tools.Threading.SafeFields;
    using Mobile.Domain.Copy.StrategyProviders;
    using Mobile.ViewModels.Apps.CopyApp.DealsHistory.DealDetails;
    using Mobile.ViewModels.Commands.Navigation;
    using Mobile.ViewModels.Services.Navigation;

    public interface ICopyHistoryFilterToolbarItemViewModel : IDisposable, IToolbarItemViewModel
    {
        TabToolbarItemKind Kind { get; }
        string Title { get; }
    }
}
