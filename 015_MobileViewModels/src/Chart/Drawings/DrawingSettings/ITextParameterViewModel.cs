using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings
{
    /// <summary>
    /// The text row of a text drawing; an empty text is an error and is not written to the drawing.
    /// </summary>
    public interface ITextParameterViewModel : IParameterViewModel, IViewModelWithValidation
    {
        string Text { get; set; }
    }
}
