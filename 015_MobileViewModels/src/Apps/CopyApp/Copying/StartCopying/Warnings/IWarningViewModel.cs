using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying.Warnings;

/// <summary>
/// View Model for warning about start copy
/// </summary>
public interface IWarningViewModel : IViewModel, INotifyPropertyChanged
{
    /// <summary>
    /// Gets warning message
    /// </summary>
    string Message { get; }

    /// <summary>
    /// Gets value indicating whether this warning has tooltips
    /// </summary>
    bool HasTooltip { get; }

    /// <summary>
    /// Gets value indicating whether this warning message is error
    /// </summary>
    bool IsError { get; }

    /// <summary>
    /// Gets command for showing tooltip
    /// </summary>
    IMobileCommand ShowTooltipCommand { get; }
}
