/*
 * Disposable provider of the copy app tab view models.
 */
using System;
using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.Apps.CopyApp;

public interface ICopyAppTabsProvider : IDisposable
{
    ITabViewModel[] Tabs { get; }
}
