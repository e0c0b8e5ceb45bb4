/*
 * Supplies the array of tab view models for the follower details screen and is disposable.
 */
using Mobile.Domain.Copy.Followers;
using Mobile.ViewModels.Base.Tabs;
using System.Diagnostics.CodeAnalysis;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.Details;

public interface IFollowerDetailsTabsProvider : IDisposable
{
    ITabViewModel[] Tabs { get; }
}
