/*
 * Describes the screen that lists a chart's drawings. It exposes an expandable drawing collection,
 * an optional scroll target, an empty flag, a title, an analytics screen id and a floating action
 * button. The screen can be navigated to and is disposable, so its owner must dispose it when the
 * screen closes.
 */
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events;
using Mobile.Domain.Drawings;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Symbol;
using Mobile.ViewModels.Controls.ActionButton.Floating;
using Mobile.ViewModels.Services.Application;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.Commands.Async;
using Core.Tools.Cancellation;
using Core.Tools.Threading;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.Chart;
using Mobile.ViewModels.Controls.ActionButton;
using Mobile.ViewModels.Instrumentation.Collections;
using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.Chart.Drawings
{
    public interface IDrawingCollectionViewModel : INavigatableViewModel, IDisposable
    {
        IExpandableCollectionAdapter DrawingCollection { get; }
        /// <summary>
        /// This is nullable, so the view must handle the case where no scroll position is given.
        /// </summary>
        int? IndexToScroll { get; }
        /// <summary>
        /// The interface exposes a setter, so code outside the implementation may change this flag.
        /// </summary>
        bool IsEmpty { get; set; }
        string AnalyticScreenId { get; }
        string Title { get; }
        IActionButtonViewModel FloatingActionButtonViewModel { get; }
    }
}
