using System.ComponentModel;
using Mobile.ViewModels.Chart.Settings.Parameters;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings
{
    /// <summary>
    /// A title row of a drawing's settings list; it shows only its Name.
    /// </summary>
    public interface IHeaderDrawingParameterViewModel : INamedParameterViewModel, INotifyPropertyChanged
    {
    }
}
