/*
 * Builds the page that lists a drawing's levels as editable rows. On initialization it asks the
 * levels factory for the rows of the passed drawing and wraps them in a collection that the page
 * binds to. On disposal it releases that wrapper and then every row. When the parameter carries no
 * drawing, the page stays empty.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Drawings;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.Levels;

[Export(InstanceKind.OwnedInstance, typeof(IDrawingLevelsListViewModel))]
public class DrawingLevelsListViewModel : PageViewModel<DrawingLevelsListParameter>, IDrawingLevelsListViewModel
{
    private readonly IDrawingLevelsViewModelFactory _drawingLevelsViewModelFactory;
    /// <summary>
    /// The row view models as built by the factory; kept so that Dispose can reach each row after
    /// the wrapper is gone.
    /// </summary>
    private IEnumerable<IDrawingLevelViewModel>? _mainThreadLevels;
    /// <summary>
    /// Backing field of Levels; stays null until InitializeAsync finds a drawing.
    /// </summary>
    private IUIThreadCollection<IDrawingLevelViewModel>? _uiThreadLevels;

    public DrawingLevelsListViewModel(
        IMainThreadDispatcher mainThreadDispatcher,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory,
        IDrawingLevelsViewModelFactory drawingLevelsViewModelFactory,
        IValidationAdapterFactory validationAdapterFactory)
        : base(mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory)
    {
        _drawingLevelsViewModelFactory = drawingLevelsViewModelFactory;
    }

    public override string Title => MobileStrings.Levels;

    public override string AnalyticScreenId => "DrawingLevelsList";

    public IUIThreadCollection<IDrawingLevelViewModel>? Levels
    {
        get => _uiThreadLevels;
        private set => this.SetProperty(ref _uiThreadLevels, value);
    }

    protected override async Task InitializeAsync(DrawingLevelsListParameter parameters, IPublicCancellationToken cancellationToken)
    {
        await base.InitializeAsync(parameters, cancellationToken);

        var drawing = parameters.Drawing;

        // Without a drawing there is nothing to list, so both level fields stay null and Dispose
        // skips them through its null checks.
        if (drawing is null)
        {
            return;
        }

        // The factory returns a collection it has already built, so the rows wrapped here are the
        // same objects that DisposeAll later disposes.
        _mainThreadLevels = _drawingLevelsViewModelFactory.CreateLevels(drawing);
        Levels = _mainThreadLevels.AsUIThreadCollection();
    }

    public override void Dispose()
    {
        // The wrapper is released before its rows, so it is not left holding disposed items.
        Levels?.Dispose();
        _mainThreadLevels?.DisposeAll();

        base.Dispose();
    }
}
