/*
 * Describes the blotter's loading-more row: one IsVisible flag with change notification, and
 * disposal.
 */
using System;
using Core.Container;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Blotter;
using Mobile.ViewModels.Base;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.Blotter
{
    public interface IBlotterLoadingMoreViewModel : INotifyPropertyChanged, IDisposable
    {
        bool IsVisible { get; }
    }
}
