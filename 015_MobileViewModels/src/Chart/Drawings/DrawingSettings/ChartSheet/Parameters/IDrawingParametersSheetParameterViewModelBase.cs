using System;
using System.Collections.Generic;
using Mobile.ViewModels.Chart.Settings.Parameters;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters
{
    /// <summary>
    /// An entry of the drawing parameters sheet: tapping it shows the parameters it contains.
    /// </summary>
    public interface IDrawingParametersSheetParameterViewModelBase
    {
        IReadOnlyList<IParameterViewModel> ContainedParameters { get; }

        event Action<IDrawingParametersSheetParameterViewModelBase> Tapped;
    }
}
