/*
 * Builds chart drawings in two ways: CreatePrototype makes a new, not yet placed drawing whose
 * style and levels come from the last-edited settings for its type, and Create rebuilds a drawing
 * from its deserialized json object under a given id. Both pick the concrete class with a switch,
 * one on the drawing type and one on the json's runtime type, and both throw NotSupportedException
 * for anything unmatched. Risk/reward drawings restored from json also get their points placed
 * later, once an asynchronous symbol lookup completes, by a restore service kept per symbol name
 * in a dictionary shared by all calls on this instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Guid;
using Core.Tools.System;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Drawings.Beam;
using Mobile.Domain.Drawings.Beam.Prototypes;
using Mobile.Domain.Drawings.EquidistantChannel;
using Mobile.Domain.Drawings.FibonacciArc;
using Mobile.Domain.Drawings.FibonacciArc.Levels;
using Mobile.Domain.Drawings.FibonacciExpansion;
using Mobile.Domain.Drawings.FibonacciExpansion.Levels;
using Mobile.Domain.Drawings.Fillable.Ellipse;
using Mobile.Domain.Drawings.Fillable.Rectangle;
using Mobile.Domain.Drawings.Fillable.Triangle;
using Mobile.Domain.Drawings.FibonacciFan;
using Mobile.Domain.Drawings.FibonacciFan.Levels;
using Mobile.Domain.Drawings.FibonacciRetracement;
using Mobile.Domain.Drawings.FibonacciRetracement.Levels;
using Mobile.Domain.Drawings.FibonacciTimezones;
using Mobile.Domain.Drawings.FibonacciTimezones.Levels;
using Mobile.Domain.Drawings.HorizontalLine;
using Mobile.Domain.Drawings.Levels;
using Mobile.Domain.Drawings.Magnet;
using Mobile.Domain.Drawings.Pitchfork;
using Mobile.Domain.Drawings.Pitchfork.Levels;
using Mobile.Domain.Drawings.Fillable;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Drawings.Text;
using Mobile.Domain.Drawings.VerticalLine;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;

namespace Mobile.Domain.Drawings;

/// <summary>
/// Factory creates a new drawing prototype or restores a drawing from its json data
/// </summary>
[Export(InstanceKind.Single, typeof(IDrawingFactory))]
public sealed class DrawingFactory : IDrawingFactory
{
    /// <summary>
    /// Holds the 19 types this factory can prototype, and CreatePrototype has a branch for each of
    /// them. A type added here without a matching branch there would throw NotSupportedException
    /// when prototyped.
    /// </summary>
    public static readonly DrawingType[] DrawingTypes =
    [
        DrawingType.HorizontalLine, DrawingType.VerticalLine, DrawingType.TrendLine, DrawingType.RayLine,
        DrawingType.FibonacciRetracement, DrawingType.FibonacciExpansion, DrawingType.EquidistantChannel,
        DrawingType.Rectangle, DrawingType.Text, DrawingType.Ellipse, DrawingType.ArrowLine, DrawingType.Triangle,
        DrawingType.AndrewsPitchfork, DrawingType.SchiffPitchfork, DrawingType.ModifiedSchiffPitchfork,
        DrawingType.FibonacciArc, DrawingType.FibonacciTimezones, DrawingType.FibonacciFan, DrawingType.RiskReward
    ];

    /// <summary>
    /// Created once in the constructor; its public token is handed to every symbol lookup started
    /// by RestoreRiskRewardDrawingFromJson.
    /// </summary>
    private readonly IPrivateCancellationToken _cancellationToken;

    /// <summary>
    /// Supplies the magnet type every new prototype starts with, read once per CreatePrototype
    /// call.
    /// </summary>
    private readonly IChartDefaultMagnetTypeProvider _defaultMagnetTypeProvider;
    private readonly IGuidService _guidService;
    /// <summary>
    /// Per-type store of color, dash, width and opacity; CreatePrototype passes the drawing type to
    /// each getter.
    /// </summary>
    private readonly ILastEditedDrawingParametersProvider _lastEditedDrawingParametersProvider;
    /// <summary>
    /// The level stores are wrapped in Lazy, so each one is resolved only when CreatePrototype
    /// first reads its Value for a prototype of a level-based type.
    /// </summary>
    private readonly Lazy<ILastEditedFibonacciArcLevels> _lastEditedFibonacciArcLevels;
    private readonly Lazy<ILastEditedFibonacciExpansionLevels> _lastEditedFibonacciExpansionLevels;
    private readonly Lazy<ILastEditedFibonacciFanLevels> _lastEditedFibonacciFanLevels;
    private readonly Lazy<ILastEditedFibonacciLevels> _lastEditedFibonacciLevels;
    private readonly Lazy<ILastEditedFibonacciTimezonesLevels> _lastEditedFibonacciTimezonesLevels;
    /// <summary>
    /// Style store for Ellipse, Rectangle and Triangle, which add a fill color and fill opacity to
    /// the outline settings.
    /// </summary>
    private readonly ILastEditedFillableDrawingParametersProvider _lastEditedFillableDrawingParametersProvider;
    private readonly Lazy<ILastEditedPitchforkAndrewsLevels> _lastEditedPitchforkAndrewsLevels;
    private readonly Lazy<ILastEditedPitchforkModifiedSchiffLevels> _lastEditedPitchforkModifiedSchiffLevels;
    private readonly Lazy<ILastEditedPitchforkSchiffLevels> _lastEditedPitchforkSchiffLevels;
    /// <summary>
    /// Read only by the RiskReward branch, for the calculation mode the new prototype starts in.
    /// </summary>
    private readonly ILastEditedRiskRewardDrawingCalculationModeProvider _lastEditedRiskRewardDrawingCalculationModeProvider;
    /// <summary>
    /// Separate risk and reward color, width, dash and opacity settings, read only by the
    /// RiskReward branch.
    /// </summary>
    private readonly ILastEditedRiskRewardDrawingParametersProvider _lastEditedRiskRewardDrawingParametersProvider;
    /// <summary>
    /// Text branch settings: border, text and background colors with their opacities, plus text
    /// size; unlike the other stores, these getters take no drawing type.
    /// </summary>
    private readonly ILastEditedTextDrawingParametersProvider _lastEditedTextDrawingParametersProvider;
    /// <summary>
    /// Builds a restore service for a resolved symbol model; called at most once per symbol name
    /// because each result is kept in the dictionary below.
    /// </summary>
    private readonly Func<ISymbol, IRiskRewardRestorePointsFromJsonService> _riskRewardRestorePointsFromJsonServiceFunc;
    /// <summary>
    /// Keyed by symbol name and filled inside the lookup callback, so later risk/reward drawings of
    /// the same symbol reuse the service built for the first one.
    /// </summary>
    private readonly Dictionary<string, IRiskRewardRestorePointsFromJsonService> _restoreServiceBySymbolDictionary = new();
    private readonly ISymbolRepository _symbolRepository;

    /// <summary>
    /// Only stores dependencies and creates the private cancellation token; no lazy store is
    /// resolved and no lookup starts here.
    /// </summary>
    public DrawingFactory(IGuidService guidService,
        Lazy<ILastEditedFibonacciLevels> lastEditedFibonacciLevels,
        Lazy<ILastEditedFibonacciExpansionLevels> lastEditedFibonacciExpansionLevels,
        Lazy<ILastEditedPitchforkSchiffLevels> lastEditedPitchforkSchiffLevels,
        Lazy<ILastEditedPitchforkAndrewsLevels> lastEditedPitchforkAndrewsLevels,
        Lazy<ILastEditedPitchforkModifiedSchiffLevels> lastEditedPitchforkModifiedSchiffLevels,
        Lazy<ILastEditedFibonacciTimezonesLevels> lastEditedFibonacciTimezonesLevels,
        IChartDefaultMagnetTypeProvider defaultMagnetTypeProvider,
        ILastEditedTextDrawingParametersProvider lastEditedTextDrawingParametersProvider,
        ILastEditedRiskRewardDrawingParametersProvider lastEditedRiskRewardDrawingParametersProvider,
        ILastEditedRiskRewardDrawingCalculationModeProvider lastEditedRiskRewardDrawingCalculationModeProvider,
        ILastEditedDrawingParametersProvider lastEditedDrawingParametersProvider,
        ILastEditedFillableDrawingParametersProvider lastEditedFillableDrawingParametersProvider,
        Lazy<ILastEditedFibonacciArcLevels> lastEditedFibonacciArcLevels,
        Lazy<ILastEditedFibonacciFanLevels> lastEditedFibonacciFanLevels,
        Func<ISymbol, IRiskRewardRestorePointsFromJsonService> riskRewardRestorePointsFromJsonServiceFunc,
        ISymbolRepository symbolRepository,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory)
    {
        _guidService = guidService;
        _lastEditedFibonacciLevels = lastEditedFibonacciLevels;
        _lastEditedFibonacciExpansionLevels = lastEditedFibonacciExpansionLevels;
        _lastEditedPitchforkSchiffLevels = lastEditedPitchforkSchiffLevels;
        _lastEditedPitchforkAndrewsLevels = lastEditedPitchforkAndrewsLevels;
        _lastEditedPitchforkModifiedSchiffLevels = lastEditedPitchforkModifiedSchiffLevels;
        _lastEditedFibonacciTimezonesLevels = lastEditedFibonacciTimezonesLevels;
        _defaultMagnetTypeProvider = defaultMagnetTypeProvider;
        _lastEditedTextDrawingParametersProvider = lastEditedTextDrawingParametersProvider;
        _lastEditedRiskRewardDrawingParametersProvider = lastEditedRiskRewardDrawingParametersProvider;
        _lastEditedRiskRewardDrawingCalculationModeProvider = lastEditedRiskRewardDrawingCalculationModeProvider;
        _lastEditedDrawingParametersProvider = lastEditedDrawingParametersProvider;
        _lastEditedFillableDrawingParametersProvider = lastEditedFillableDrawingParametersProvider;
        _lastEditedFibonacciArcLevels = lastEditedFibonacciArcLevels;
        _lastEditedFibonacciFanLevels = lastEditedFibonacciFanLevels;
        _riskRewardRestorePointsFromJsonServiceFunc = riskRewardRestorePointsFromJsonServiceFunc;
        _symbolRepository = symbolRepository;
        _cancellationToken = privateCancellationTokenFactory.Create();
    }

    /// <summary>
    /// Returns a fresh prototype for drawingInfo.DrawingType on the chart of symbolName, styled
    /// from the last-edited settings. For RiskReward, drawingInfo must be a DrawingInfoRiskReward:
    /// otherwise the as-cast yields null and reading OrderDirection throws NullReferenceException.
    /// </summary>
    public IMainThreadDrawing CreatePrototype(string symbolName, DrawingInfoBase drawingInfo)
    {
        // The type alone picks the branch below; only the RiskReward branch reads anything more
        // from drawingInfo.
        DrawingType drawingType = drawingInfo.DrawingType;
        // Each call requests a new id from the guid service, returned without hyphens.
        var id = _guidService.CreateNewGuidStringWithoutHyphens();
        // The magnet type is the chart default, the same for every drawing type.
        MagnetType magnetType = _defaultMagnetTypeProvider.MagnetType;
        // These four generic settings feed the line, channel, Fibonacci and pitchfork branches;
        // Text, Ellipse, Rectangle, Triangle and RiskReward take their styles from their own
        // providers instead.
        Argb color = _lastEditedDrawingParametersProvider.GetArgb(drawingType);
        int lineDash = _lastEditedDrawingParametersProvider.GetLineDash(drawingType);
        int lineWidth = _lastEditedDrawingParametersProvider.GetLineWidth(drawingType);
        var opacityPercent = _lastEditedDrawingParametersProvider.GetOpacity(drawingType);

        // Argument order differs between constructors: the line, channel and Fan branches pass
        // lineWidth, lineDash, then opacityPercent, while Retracement, Expansion, Pitchfork, Arc
        // and Timezones pass opacityPercent before lineWidth and lineDash, so keep each
        // constructor's order when editing a branch. Fan alone gets two level arrays, price levels
        // then time levels.
        IMainThreadDrawing drawing = drawingType switch
        {
            DrawingType.ArrowLine => new MainThreadArrowLinePrototype(symbolName, id, magnetType, color, lineWidth,
                lineDash, opacityPercent),
            DrawingType.RayLine => new MainThreadRayPrototype(symbolName, id, magnetType, color, lineWidth, lineDash,
                opacityPercent),
            DrawingType.TrendLine => new MainThreadTrendLinePrototype(symbolName, id, magnetType, color, lineWidth, lineDash,
                opacityPercent),
            DrawingType.Text => new MainThreadTextPrototype(
                symbolName, id,
                magnetType,
                _lastEditedTextDrawingParametersProvider.GetBorderArgb(),
                _lastEditedTextDrawingParametersProvider.GetBorderOpacity(),
                _lastEditedTextDrawingParametersProvider.GetTextArgb(),
                _lastEditedTextDrawingParametersProvider.GetTextOpacity(),
                _lastEditedTextDrawingParametersProvider.GetBackgroundArgb(),
                _lastEditedTextDrawingParametersProvider.GetBackgroundOpacity(),
                _lastEditedTextDrawingParametersProvider.GetTextSize()),
            DrawingType.Ellipse => new MainThreadEllipsePrototype(
                symbolName, id, magnetType,
                _lastEditedFillableDrawingParametersProvider.GetArgb(drawingType),
                _lastEditedFillableDrawingParametersProvider.GetOpacity(drawingType),
                _lastEditedFillableDrawingParametersProvider.GetLineWidth(drawingType),
                _lastEditedFillableDrawingParametersProvider.GetLineDash(drawingType),
                _lastEditedFillableDrawingParametersProvider.GetFillArgb(drawingType),
                _lastEditedFillableDrawingParametersProvider.GetFillOpacity(drawingType)),
            DrawingType.Rectangle => new MainThreadRectanglePrototype(
                symbolName, id, magnetType,
                _lastEditedFillableDrawingParametersProvider.GetArgb(drawingType),
                _lastEditedFillableDrawingParametersProvider.GetOpacity(drawingType),
                _lastEditedFillableDrawingParametersProvider.GetLineWidth(drawingType),
                _lastEditedFillableDrawingParametersProvider.GetLineDash(drawingType),
                _lastEditedFillableDrawingParametersProvider.GetFillArgb(drawingType),
                _lastEditedFillableDrawingParametersProvider.GetFillOpacity(drawingType)),
            DrawingType.FibonacciRetracement => new MainThreadFibonacciRetracementPrototype(symbolName, id, magnetType,
                color, opacityPercent, lineWidth, lineDash, CreateLevelPrototypes(_lastEditedFibonacciLevels.Value.Levels)),
            DrawingType.FibonacciExpansion => new MainThreadFibonacciExpansionPrototype(symbolName, id, magnetType, color, opacityPercent, lineWidth, lineDash,
                    CreateLevelPrototypes(_lastEditedFibonacciExpansionLevels.Value.Levels)),
            DrawingType.EquidistantChannel => new MainThreadEquidistantPriceChannelPrototype(symbolName, id, magnetType, color, lineWidth, lineDash, opacityPercent),
            DrawingType.HorizontalLine => new HorizontalLinePrototype(symbolName, id, magnetType, color, lineWidth, lineDash, opacityPercent),
            DrawingType.VerticalLine => new VerticalLinePrototype(symbolName, id, magnetType, color, lineWidth, lineDash, opacityPercent),
            DrawingType.Triangle => new MainThreadTrianglePrototype(
                symbolName, id, magnetType,
                _lastEditedFillableDrawingParametersProvider.GetArgb(drawingType),
                _lastEditedFillableDrawingParametersProvider.GetOpacity(drawingType),
                _lastEditedFillableDrawingParametersProvider.GetLineWidth(drawingType),
                _lastEditedFillableDrawingParametersProvider.GetLineDash(drawingType),
                _lastEditedFillableDrawingParametersProvider.GetFillArgb(drawingType),
                _lastEditedFillableDrawingParametersProvider.GetFillOpacity(drawingType)),
            DrawingType.AndrewsPitchfork => new MainThreadPitchforkPrototype(
                symbolName, id, magnetType,
                color, opacityPercent, lineWidth, lineDash,
                CreateLevelPrototypes(_lastEditedPitchforkAndrewsLevels.Value.Levels),
                PitchforkType.Andrews),
            DrawingType.SchiffPitchfork => new MainThreadPitchforkPrototype(
                symbolName, id, magnetType,
                color, opacityPercent, lineWidth, lineDash,
                CreateLevelPrototypes(_lastEditedPitchforkSchiffLevels.Value.Levels),
                PitchforkType.Schiff),
            DrawingType.ModifiedSchiffPitchfork => new MainThreadPitchforkPrototype(
                symbolName, id, magnetType,
                color, opacityPercent, lineWidth, lineDash,
                CreateLevelPrototypes(_lastEditedPitchforkModifiedSchiffLevels.Value.Levels),
                PitchforkType.ModifiedSchiff),
            DrawingType.FibonacciArc => new MainThreadFibonacciArcPrototype(
                symbolName, id, magnetType,
                color, opacityPercent, lineWidth, lineDash,
                CreateLevelPrototypes(_lastEditedFibonacciArcLevels.Value.Levels)),
            DrawingType.FibonacciTimezones => new MainThreadFibonacciTimezonesPrototype(
                symbolName, id, magnetType,
                color, opacityPercent, lineWidth, lineDash,
                CreateLevelPrototypes(_lastEditedFibonacciTimezonesLevels.Value.Levels)),
            DrawingType.FibonacciFan => new MainThreadFibonacciFanPrototype(
                symbolName, id, magnetType,
                color, lineWidth, lineDash, opacityPercent,
                CreateLevelPrototypes(_lastEditedFibonacciFanLevels.Value.PriceLevels),
                CreateLevelPrototypes(_lastEditedFibonacciFanLevels.Value.TimeLevels)),
            DrawingType.RiskReward => new MainThreadRiskRewardDrawingPrototype(
                symbolName, id, magnetType,
                (drawingInfo as DrawingInfoRiskReward)!.OrderDirection,
                (drawingInfo as DrawingInfoRiskReward)!.LotSize,
                _lastEditedRiskRewardDrawingParametersProvider.GetRiskColor(),
                _lastEditedRiskRewardDrawingParametersProvider.GetRiskLineWidth(),
                _lastEditedRiskRewardDrawingParametersProvider.GetRiskLineDash(),
                _lastEditedRiskRewardDrawingParametersProvider.GetRiskOpacityPercent(),
                _lastEditedRiskRewardDrawingParametersProvider.GetRewardColor(),
                _lastEditedRiskRewardDrawingParametersProvider.GetRewardLineWidth(),
                _lastEditedRiskRewardDrawingParametersProvider.GetRewardLineDash(),
                _lastEditedRiskRewardDrawingParametersProvider.GetRewardOpacityPercent(),
                _lastEditedRiskRewardDrawingCalculationModeProvider.GetCalculationMode()),
            _ => throw new NotSupportedException(
                $"Manual drawing for {drawingType} is not implemented yet. " +
                "Please switch back to standard drawing placement")
        };

        return drawing;
    }

    /// <summary>
    /// Chooses the drawing class from the json's runtime type and passes it the json with
    /// originalDrawingId; the three pitchfork json types all become MainThreadPitchfork, told apart
    /// only by the PitchforkType argument. A null drawingJson matches no type pattern and falls to
    /// the last arm, where GetType throws NullReferenceException; any other unmatched type throws
    /// NotSupportedException carrying its type name.
    /// </summary>
    public IMainThreadDrawing Create(DrawingBaseJson drawingJson, string originalDrawingId)
    {
        return drawingJson switch
        {
            HorizontalLineDrawingJson horizontalLine => new HorizontalLine.HorizontalLine(horizontalLine, originalDrawingId),
            VerticalLineDrawingJson verticalLine => new VerticalLine.VerticalLine(verticalLine, originalDrawingId),
            TrendLineDrawingJson trendLine => new MainThreadTrendLine(trendLine, originalDrawingId),

            RayLineDrawingJson rayLine => new MainThreadRay(rayLine, originalDrawingId),
            ArrowLineDrawingJson arrowLine => new MainThreadArrowLine(arrowLine, originalDrawingId),

            TextDrawingJson text => new MainThreadText(text, originalDrawingId),

            FibonacciRetracementDrawingJson fibonacciRetracement => new MainThreadFibonacciRetracement(fibonacciRetracement, originalDrawingId),
            FibonacciArcDrawingJson fibonacciArc => new MainThreadFibonacciArc(fibonacciArc, originalDrawingId),
            FibonacciExpansionDrawingJson fibonacciExpansion => new MainThreadFibonacciExpansion(fibonacciExpansion, originalDrawingId),
            FibonacciTimezonesDrawingJson fibonacciTimezones => new MainThreadFibonacciTimezones(fibonacciTimezones, originalDrawingId),
            FibonacciFanDrawingJson fibonacciFan => new MainThreadFibonacciFan(fibonacciFan, originalDrawingId),

            AndrewsPitchforkDrawingJson andrewsPitchfork => new MainThreadPitchfork(andrewsPitchfork, originalDrawingId, PitchforkType.Andrews),
            SchiffPitchforkDrawingJson schiffPitchfork => new MainThreadPitchfork(schiffPitchfork, originalDrawingId, PitchforkType.Schiff),
            ModifiedSchiffPitchforkDrawingJson modifiedSchiffPitchfork => new MainThreadPitchfork(modifiedSchiffPitchfork, originalDrawingId, PitchforkType.ModifiedSchiff),
            EquidistantChannelDrawingJson equidistantChannel => new MainThreadEquidistantPriceChannel(equidistantChannel, originalDrawingId),
            RectangleDrawingJson rectangle => new MainThreadRectangle(rectangle, originalDrawingId),
            TriangleDrawingJson triangle => new MainThreadTriangle(triangle, originalDrawingId),
            EllipseDrawingJson ellipse => new MainThreadEllipse(ellipse, originalDrawingId),
            RiskRewardDrawingJson riskReward => RestoreRiskRewardDrawingFromJson(riskReward, originalDrawingId),
            _ => throw new NotSupportedException(drawingJson.GetType().Name + " ")
        };
    }

    /// <summary>
    /// Returns the drawing at once, built from the json alone; its points are restored later in the
    /// lookup callback, and only if it has a symbol name that the repository resolves to a model.
    /// </summary>
    private MainThreadRiskRewardDrawing RestoreRiskRewardDrawingFromJson(RiskRewardDrawingJson riskReward, string originalDrawingId)
    {
        // Built first so that the symbol name can be read from the restored drawing.
        var drawing = new MainThreadRiskRewardDrawing(riskReward, originalDrawingId);

        // A drawing without a symbol name gets no lookup, so no restore service or change handlers
        // are ever attached to it.
        if (drawing.SymbolName != null)
        {
            // The lookup runs with the factory's private token, shared by every risk/reward
            // restore this instance starts.
            _symbolRepository.GetSymbolModelByName(drawing.SymbolName, _cancellationToken.PublicToken)
                .OnCompleted(result =>
                {
                    // An unknown symbol leaves the drawing as built from its json, with no service
                    // and no change handlers.
                    if (result.SymbolModel == null)
                    {
                        return;
                    }

                    // Example: for two restored drawings on one symbol, the first callback calls
                    // the factory func and stores its service under the name; the second finds
                    // that entry and reuses it.
                    if (!_restoreServiceBySymbolDictionary.TryGetValue(drawing.SymbolName, out var service))
                    {
                        service = _riskRewardRestorePointsFromJsonServiceFunc(result.SymbolModel);
                        _restoreServiceBySymbolDictionary[drawing.SymbolName] = service;
                    }

                    // Places the points once now from the saved distances, before the handlers
                    // below repeat this on later changes.
                    service.RestorePointsFromDistance(drawing);
                    // A new size or money value puts the lines again: the mode's line where that size risks
                    // that money, the other at its saved distance.
                    drawing.SizeChanged += service.RestorePointsFromDistance;
                    drawing.ProfitChanged += service.RestorePointsFromDistance;
                });
        }

        // The return does not wait for the lookup, so the caller may hold the drawing before its
        // points are restored and its handlers attached.
        return drawing;
    }

    /// <summary>
    /// Wraps each last-edited level in a DrawingLevelPrototype and materializes the result with
    /// ToArray, so the source sequence is enumerated once, here, and later additions or removals in
    /// it do not change the returned array. An empty sequence yields an empty array; the Fan branch
    /// calls this twice, once for price and once for time levels.
    /// </summary>
    private static IDrawingLevel[] CreateLevelPrototypes(IEnumerable<IDrawingLevel> lastEditedLevels)
    {
        return lastEditedLevels
            .Select(l => new DrawingLevelPrototype(l))
            .Cast<IDrawingLevel>()
            .ToArray();
    }
}
