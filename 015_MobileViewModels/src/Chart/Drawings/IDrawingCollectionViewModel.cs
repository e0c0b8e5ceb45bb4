using Mobile.ViewModels.Controls.ActionButton;
using Mobile.ViewModels.Instrumentation.Collections;
using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.Chart.Drawings
{
    public interface IDrawingCollectionViewModel : IDisposable
    {
        IExpandableCollectionAdapter DrawingCollection { get; }
        int? IndexToScroll { get; }
        bool IsEmpty { get; set; }
        string AnalyticScreenId { get; }
        string Title { get; }
        IActionButtonViewModel FloatingActionButtonViewModel { get; }
    }
}
