/*
 * A screen that can be navigated to and lists a drawing's levels, with a title and an analytics
 * screen id.
 */
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Validation;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Drawings;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.Levels;

public interface IDrawingLevelsListViewModel : INavigatableViewModel, IDisposable
{
    string Title { get; }
    string AnalyticScreenId { get; }
    /// <summary>
    /// This may be null, so callers and bindings must check it before use.
    /// </summary>
    IUIThreadCollection<IDrawingLevelViewModel>? Levels { get; }
}
