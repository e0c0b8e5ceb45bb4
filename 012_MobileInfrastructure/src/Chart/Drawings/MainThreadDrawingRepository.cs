using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Guid;
using Core.Tools.Threading;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Levels;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Infrastructure.Chart.Drawings;

/// <summary>
/// The drawings of one chart on the main thread: the saved ones of the chart JSON, and prototypes that are still
/// being placed, which become saved drawings through CreateDrawingFromPrototype. Every change to saved drawings is
/// written to the chart JSON and saved. Its drawings' style and levels edits are kept as the last edited ones, which
/// new drawings of their type take.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IMainThreadDrawingRepository))]
public sealed class MainThreadDrawingRepository : IMainThreadDrawingRepository
{
    private readonly IChartJsonContext _chartJsonContext;
    private readonly Lazy<ICopyDrawingSettingsService> _copyDrawingSettingsService;
    private readonly IDrawingFactory _drawingFactory;
    private readonly IGuidService _guidService;
    private readonly RepositoryItemsCollection<IMainThreadDrawing> _items = new(ThreadKind.Main);

    public MainThreadDrawingRepository(IChartJsonContext chartJsonContext, IDrawingFactory drawingFactory,
        Lazy<ICopyDrawingSettingsService> copyDrawingSettingsService, IGuidService guidService,
        Func<IMainThreadDrawingRepository, ILastEditedDrawingParametersMonitor> lastEditedDrawingParametersMonitorFactory,
        Func<IMainThreadDrawingRepository, ILastEditedLevelsObserver> lastEditedLevelsObserverFactory)
    {
        _chartJsonContext = chartJsonContext;
        _drawingFactory = drawingFactory;
        _copyDrawingSettingsService = copyDrawingSettingsService;
        _guidService = guidService;
        _items.AddRange(Drawings.Select(json => Watch(_drawingFactory.Create(json, null))));
        lastEditedDrawingParametersMonitorFactory(this);
        lastEditedLevelsObserverFactory(this);
    }

    public IRepositoryItems<IMainThreadDrawing> Items => _items;

    private List<DrawingBaseJson> Drawings => _chartJsonContext.CurrentChart.Drawings ??= [];

    /// <summary>
    /// Adds a prototype of the drawing, to be placed by the user; it is not saved yet.
    /// </summary>
    public void AddDrawing(string symbolName, DrawingInfoBase drawingType, bool addedFromChart = false)
    {
        _items.Add(_drawingFactory.CreatePrototype(symbolName, drawingType));
    }

    /// <summary>
    /// Saves a copy of the drawing, with its settings and points, under a new id; the copy keeps the original's id as
    /// its origin.
    /// </summary>
    public void DuplicateDrawing(string originalDrawingId)
    {
        var original = Find(originalDrawingId);
        if (original == null)
        {
            return;
        }

        var json = _copyDrawingSettingsService.Value.CopySettingsAndPoints(original);
        (json.Data ??= new DrawingDataJson()).DrawingId = _guidService.CreateNewGuidString();
        AddSaved(json, originalDrawingId);
    }

    /// <summary>
    /// Replaces the prototype by a saved drawing with its settings and points.
    /// </summary>
    public void CreateDrawingFromPrototype(string prototypeDrawingId)
    {
        if (Find(prototypeDrawingId) is not IMainThreadDrawingPrototype prototype)
        {
            return;
        }

        var json = _copyDrawingSettingsService.Value.CopySettingsAndPoints(prototype);
        _items.Remove(prototype);
        AddSaved(json, null);
    }

    public void Remove(IMainThreadDrawing drawing)
    {
        if (!_items.Contains(drawing))
        {
            return;
        }

        _items.Remove(drawing);
        if (drawing is IMainThreadDrawingPrototype)
        {
            return;
        }

        drawing.SettingsChanged -= OnDrawingChanged;
        drawing.PointsUpdatedFromMainThread -= OnDrawingChanged;
        drawing.PointsUpdatedFromUiThread -= OnDrawingChanged;
        if (Drawings.RemoveAll(json => json.Data?.DrawingId == drawing.InstanceId) > 0)
        {
            _chartJsonContext.SaveChart();
        }
    }

    public void DeleteDrawingPrototypes()
    {
        var prototypes = _items.OfType<IMainThreadDrawingPrototype>().ToArray();
        if (prototypes.Length > 0)
        {
            _items.RemoveRange(prototypes);
        }
    }

    private IMainThreadDrawing Find(string drawingId) => _items.FirstOrDefault(d => d.InstanceId == drawingId);

    private void AddSaved(DrawingBaseJson json, string originalDrawingId)
    {
        Drawings.Add(json);
        _chartJsonContext.SaveChart();
        _items.Add(Watch(_drawingFactory.Create(json, originalDrawingId)));
    }

    /// <summary>
    /// A saved drawing writes its settings and points into the chart JSON; each such change is saved.
    /// </summary>
    private IMainThreadDrawing Watch(IMainThreadDrawing drawing)
    {
        drawing.SettingsChanged += OnDrawingChanged;
        drawing.PointsUpdatedFromMainThread += OnDrawingChanged;
        drawing.PointsUpdatedFromUiThread += OnDrawingChanged;
        return drawing;
    }

    private void OnDrawingChanged(IMainThreadDrawing drawing) => _chartJsonContext.SaveChart();

    public void Dispose()
    {
        _items.Clear();
    }
}
