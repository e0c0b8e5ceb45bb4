using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Beam;
using Mobile.Domain.Drawings.HorizontalLine;
using Mobile.Domain.Drawings.Pitchfork;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.Drawings;

/// <summary>
/// One drawing of the drawing list; expanded, it lists the drawing's detailed settings: a horizontal line's, a
/// beam's (trend line, ray and the like) or a pitchfork's parameters. Other drawings have none to list. The settings
/// are made when first read and disposed with the row.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IDrawingViewModel))]
public sealed class DrawingViewModel : ExpandableViewModelBase<object>, IDrawingViewModel
{
    private readonly IMainThreadDrawing _drawing;
    private readonly IHorizontalLineParametersFactory _horizontalLineParametersFactory;
    private readonly IBeamParametersFactory _beamParametersFactory;
    private readonly IPitchforkParametersFactory _pitchforkParametersFactory;
    private IReadOnlyList<object> _items;

    public DrawingViewModel(IMainThreadDrawing drawing, IMainThreadDrawingRepository drawingRepository,
        IHorizontalLineParametersFactory horizontalLineParametersFactory, IBeamParametersFactory beamParametersFactory,
        IPitchforkParametersFactory pitchforkParametersFactory, IMobileRelayCommandFactory mobileRelayCommandFactory)
        : base(mobileRelayCommandFactory)
    {
        _drawing = drawing;
        _horizontalLineParametersFactory = horizontalLineParametersFactory;
        _beamParametersFactory = beamParametersFactory;
        _pitchforkParametersFactory = pitchforkParametersFactory;
    }

    public string Id => _drawing.InstanceId;

    public string Name => _drawing.DrawingType.ToString();

    public override IEnumerable<object> Items => _items ??= CreateItems();

    private IReadOnlyList<object> CreateItems() =>
        _drawing switch
        {
            IHorizontalLine horizontalLine => _horizontalLineParametersFactory.CreateParameters(horizontalLine).ToArray<object>(),
            IMainThreadBeam beam => _beamParametersFactory.CreateParameters(beam).ToArray<object>(),
            IMainThreadPitchfork pitchfork => _pitchforkParametersFactory.CreateParameters(pitchfork).ToArray<object>(),
            _ => []
        };

    public override void Dispose()
    {
        foreach (var item in _items?.OfType<IDisposable>() ?? [])
        {
            item.Dispose();
        }

        base.Dispose();
    }
}
