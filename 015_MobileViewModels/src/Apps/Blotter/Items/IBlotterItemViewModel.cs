/*
 * Common contract of every feed card: its item type, a thread-safe value source for the time text
 * and an OnShown hook. Cards also notify property changes and are disposable.
 */
using System;
using Mobile.Domain.Analytic;
using Mobile.Domain.Blotter.Events;
using Mobile.ViewModels.Apps.Blotter.Analytic.Events;
using Mobile.ViewModels.Apps.Blotter.ValueSources;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.ValueSources.Threading;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.Blotter.Items
{
    public interface IBlotterItemViewModel : INotifyPropertyChanged, IDisposable
    {
        void OnShown();
        BlotterItemType ItemType { get; }
        IThreadSafeValueSourceViewModel<string> TimeViewModel { get; }
    }
}
