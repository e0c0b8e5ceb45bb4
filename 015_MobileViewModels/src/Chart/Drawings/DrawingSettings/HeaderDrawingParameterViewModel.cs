using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings
{
    /// <summary>
    /// A fixed title row of a drawing's settings list.
    /// </summary>
    public sealed class HeaderDrawingParameterViewModel : ViewModel, IHeaderDrawingParameterViewModel
    {
        public HeaderDrawingParameterViewModel(string title)
        {
            Name = title;
        }

        public string Name { get; }
    }
}
