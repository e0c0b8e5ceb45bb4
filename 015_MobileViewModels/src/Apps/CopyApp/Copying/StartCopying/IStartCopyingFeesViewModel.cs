using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying;

/// <summary>
/// View model presenting fees for Start copy page
/// </summary>
public interface IStartCopyingFeesViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    /// <summary>
    /// Gets min investment string
    /// </summary>
    string MinInvestmentString { get; }

    /// <summary>
    /// Gets performance fee
    /// </summary>
    string PerformanceFeeString { get; }

    /// <summary>
    /// Gets management fee
    /// </summary>
    string ManagementFeeString { get; }

    /// <summary>
    /// Gets commission rate
    /// </summary>
    string CommissionRateString { get; }
}
