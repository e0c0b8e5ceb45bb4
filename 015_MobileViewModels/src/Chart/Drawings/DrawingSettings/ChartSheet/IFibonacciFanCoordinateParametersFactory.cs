using System;
using System.Collections.Generic;
using System.Linq;
using Mobile.Domain.Drawings.FibonacciFan;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet
{
    public interface IFibonacciFanCoordinateParametersFactory
    {
        IDrawingParametersSheetParameterViewModel[] CreateParameters(IMainThreadFibonacciFan mainThreadFibonacciFan);
    }
}
