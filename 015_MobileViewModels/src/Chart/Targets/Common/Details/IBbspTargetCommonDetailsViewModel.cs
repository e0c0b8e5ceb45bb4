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
