/*
 * Declares the details view model shared by Bbsp targets: optional image bytes, a description and
 * a description update, all nullable, on a disposable view model that raises property changes.
 */
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Trading.Signals.Bbsp;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Targets.Bbsp;
using Mobile.ViewModels.Chart.Targets.Common.Context;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Targets.Common.Details
{
    public interface IBbspTargetCommonDetailsViewModel : IViewModel, INotifyPropertyChanged, IDisposable
    {
        byte[]? ImageData { get; }
        string? Description { get; }
        string? DescriptionUpdate { get; }
    }
}
