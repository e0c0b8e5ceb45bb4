/*
 * Builds the starting JSON object for a new chart drawing from its DrawingType, taking its style
 * from the user's last edited settings. Create switches on the type to pick the JSON subtype, a
 * parameter builder and new point objects. It then stamps the type name and a data block that
 * holds a new id, the symbol name and Visible set to true. The private builders read colors,
 * opacity, dash, width and magnet from the injected providers, and the Fibonacci and pitchfork
 * drawings also copy the last edited level lists. Risk/reward drawings also take trade side and
 * lot size when a DrawingInfoRiskReward is passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Guid;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Drawings.FibonacciArc.Levels;
using Mobile.Domain.Drawings.FibonacciExpansion.Levels;
using Mobile.Domain.Drawings.FibonacciFan.Levels;
using Mobile.Domain.Drawings.FibonacciRetracement.Levels;
using Mobile.Domain.Drawings.FibonacciTimezones.Levels;
using Mobile.Domain.Drawings.Fillable;
using Mobile.Domain.Drawings.Levels;
using Mobile.Domain.Drawings.Magnet;
using Mobile.Domain.Drawings.Pitchfork.Levels;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Drawings.Text;

namespace Mobile.Domain.Drawings;

/// <summary>
/// Exported under the IDrawingJsonFactory contract through the container attribute.
/// </summary>
[Export(typeof(IDrawingJsonFactory))]
public class DrawingJsonFactory : IDrawingJsonFactory
{
    /// <summary>
    /// Supplies the chart-wide magnet setting that the line, Fibonacci, channel, pitchfork and
    /// fillable parameter blocks receive; text and risk/reward parameters do not read it.
    /// </summary>
    private readonly IChartDefaultMagnetTypeProvider _chartDefaultMagnetTypeProvider;
    private readonly IGuidService _guidService;
    private readonly ILastEditedDrawingParametersProvider _lastEditedDrawingParametersProvider;
    /// <summary>
    /// The level providers are wrapped in Lazy, so each is resolved only the first time Create
    /// builds a drawing that needs its levels, and that value is reused on later calls.
    /// </summary>
    private readonly Lazy<ILastEditedFibonacciArcLevels> _lastEditedFibonacciArcLevels;
    private readonly Lazy<ILastEditedFibonacciExpansionLevels> _lastEditedFibonacciExpansionLevels;
    private readonly Lazy<ILastEditedFibonacciFanLevels> _lastEditedFibonacciFanLevels;
    private readonly Lazy<ILastEditedFibonacciLevels> _lastEditedFibonacciLevels;
    private readonly Lazy<ILastEditedFibonacciTimezonesLevels> _lastEditedFibonacciTimezonesLevels;
    private readonly ILastEditedFillableDrawingParametersProvider _lastEditedFillableDrawingParametersProvider;
    private readonly Lazy<ILastEditedPitchforkAndrewsLevels> _lastEditedPitchforkAndrewsLevels;
    private readonly Lazy<ILastEditedPitchforkModifiedSchiffLevels> _lastEditedPitchforkModifiedSchiffLevels;
    private readonly Lazy<ILastEditedPitchforkSchiffLevels> _lastEditedPitchforkSchiffLevels;
    /// <summary>
    /// Unlike the other parameter providers, the two risk/reward providers are called without a
    /// DrawingType argument.
    /// </summary>
    private readonly ILastEditedRiskRewardDrawingCalculationModeProvider _lastEditedRiskRewardDrawingCalculationModeProvider;
    private readonly ILastEditedRiskRewardDrawingParametersProvider _lastEditedRiskRewardDrawingParametersProvider;
    private readonly ILastEditedTextDrawingParametersProvider _lastEditedTextDrawingParametersProvider;

    /// <summary>
    /// Only stores the dependencies and calls none of them, so the Lazy level providers stay
    /// unresolved until Create needs them.
    /// </summary>
    public DrawingJsonFactory(IGuidService guidService, Lazy<ILastEditedFibonacciLevels> lastEditedFibonacciLevels, Lazy<ILastEditedFibonacciExpansionLevels> lastEditedFibonacciExpansionLevels, Lazy<ILastEditedPitchforkSchiffLevels> lastEditedPitchforkSchiffLevels, Lazy<ILastEditedPitchforkAndrewsLevels> lastEditedPitchforkAndrewsLevels, Lazy<ILastEditedPitchforkModifiedSchiffLevels> lastEditedPitchforkModifiedSchiffLevels, Lazy<ILastEditedFibonacciTimezonesLevels> lastEditedFibonacciTimezonesLevels, Lazy<ILastEditedFibonacciArcLevels> lastEditedFibonacciArcLevels, Lazy<ILastEditedFibonacciFanLevels> lastEditedFibonacciFanLevels, ILastEditedDrawingParametersProvider lastEditedDrawingParametersProvider, ILastEditedFillableDrawingParametersProvider lastEditedFillableDrawingParametersProvider, ILastEditedTextDrawingParametersProvider lastEditedTextDrawingParametersProvider, IChartDefaultMagnetTypeProvider chartDefaultMagnetTypeProvider, ILastEditedRiskRewardDrawingCalculationModeProvider lastEditedRiskRewardDrawingCalculationModeProvider, ILastEditedRiskRewardDrawingParametersProvider lastEditedRiskRewardDrawingParametersProvider)
    {
        _guidService = guidService;
        _lastEditedFibonacciLevels = lastEditedFibonacciLevels;
        _lastEditedFibonacciExpansionLevels = lastEditedFibonacciExpansionLevels;
        _lastEditedPitchforkSchiffLevels = lastEditedPitchforkSchiffLevels;
        _lastEditedPitchforkAndrewsLevels = lastEditedPitchforkAndrewsLevels;
        _lastEditedPitchforkModifiedSchiffLevels = lastEditedPitchforkModifiedSchiffLevels;
        _lastEditedFibonacciTimezonesLevels = lastEditedFibonacciTimezonesLevels;
        _lastEditedFibonacciArcLevels = lastEditedFibonacciArcLevels;
        _lastEditedFibonacciFanLevels = lastEditedFibonacciFanLevels;
        _lastEditedDrawingParametersProvider = lastEditedDrawingParametersProvider;
        _lastEditedFillableDrawingParametersProvider = lastEditedFillableDrawingParametersProvider;
        _lastEditedTextDrawingParametersProvider = lastEditedTextDrawingParametersProvider;
        _chartDefaultMagnetTypeProvider = chartDefaultMagnetTypeProvider;
        _lastEditedRiskRewardDrawingCalculationModeProvider = lastEditedRiskRewardDrawingCalculationModeProvider;
        _lastEditedRiskRewardDrawingParametersProvider = lastEditedRiskRewardDrawingParametersProvider;
    }

    /// <summary>
    /// Returns a drawing JSON of the matching subtype whose point objects are newly constructed;
    /// the style reflects the last edited settings at the moment of the call, so two calls can
    /// differ if those settings change in between.
    /// </summary>
    public DrawingBaseJson Create(string symbolName, DrawingInfoBase drawingInfo)
    {
        // drawingInfo must not be null, because its DrawingType is read first; for every type
        // except RiskReward this is the only thing read from it.
        DrawingType drawingType = drawingInfo.DrawingType;
        DrawingBaseJson drawingBaseJson;
        // Each case chooses the JSON subtype, a parameter builder and a point container:
        // Drawing2PointsJson, Drawing3PointsJson, or a single point for horizontal, vertical and
        // text drawings.
        switch (drawingType)
        {
            // Horizontal and vertical lines share the plain line parameters, and each gets a
            // single point of its own point type.
            case DrawingType.HorizontalLine:
                drawingBaseJson = new HorizontalLineDrawingJson
                {
                    Parameters = CreateCommonLineDrawingParameters(drawingType),
                    Point = new HorizontalLinePointJson()
                };
                break;
            case DrawingType.VerticalLine:
                drawingBaseJson = new VerticalLineDrawingJson
                {
                    Parameters = CreateCommonLineDrawingParameters(drawingType),
                    Point = new VerticalLinePointJson()
                };
                break;
            // Trend and arrow lines use trend-line parameters with Infinity and ShowAngle not set
            // here, unlike the ray line below.
            case DrawingType.TrendLine:
                drawingBaseJson = new TrendLineDrawingJson
                {
                    Parameters = CreateCommonTrendLineParameters(drawingType),
                    Points = new Drawing2PointsJson
                    {
                        PointA = new DrawingPointJson(),
                        PointB = new DrawingPointJson()
                    }
                };
                break;
            // RayLine differs from TrendLine only in its parameters, which switch Infinity and
            // ShowAngle on.
            case DrawingType.RayLine:
                drawingBaseJson = new RayLineDrawingJson
                {
                    Parameters = CreateRayLineParameters(drawingType),
                    Points = new Drawing2PointsJson()
                    {
                        PointA = new DrawingPointJson(),
                        PointB = new DrawingPointJson()
                    }
                };
                break;
            case DrawingType.ArrowLine:
                drawingBaseJson = new ArrowLineDrawingJson
                {
                    Parameters = CreateCommonTrendLineParameters(drawingType),
                    Points = new Drawing2PointsJson
                    {
                        PointA = new DrawingPointJson(),
                        PointB = new DrawingPointJson()
                    }
                };
                break;
            // Fibonacci retracement, expansion and fan use FibonacciDrawingParametersJson, while
            // arc and timezones below use the plain line parameters; each copies its own last
            // edited level list.
            case DrawingType.FibonacciRetracement:
                drawingBaseJson = new FibonacciRetracementDrawingJson
                {
                    Parameters = CreateFibonacciDrawingParametersJson(drawingType),
                    Points = new Drawing2PointsJson
                    {
                        PointA = new DrawingPointJson(),
                        PointB = new DrawingPointJson()
                    },
                    Levels = GetLastEditedLevels(_lastEditedFibonacciLevels.Value.Levels)
                };
                break;
            // Expansion is the only Fibonacci drawing here with three points.
            case DrawingType.FibonacciExpansion:
                drawingBaseJson = new FibonacciExpansionDrawingJson
                {
                    Parameters = CreateFibonacciDrawingParametersJson(drawingType),
                    Points = new Drawing3PointsJson
                    {
                        PointA = new DrawingPointJson(),
                        PointB = new DrawingPointJson(),
                        PointC = new DrawingPointJson()
                    },
                    Levels = GetLastEditedLevels(_lastEditedFibonacciExpansionLevels.Value.Levels)
                };
                break;
            case DrawingType.EquidistantChannel:
                drawingBaseJson = new EquidistantChannelDrawingJson
                {
                    Parameters = CreateEquidistantChannelDrawingParameters(drawingType),
                    Points = new Drawing2PointsJson()
                    {
                        PointA = new DrawingPointJson(),
                        PointB = new DrawingPointJson()
                    }
                };
                break;
            // Rectangle, ellipse and triangle take the fillable parameters, which add a fill color
            // with its own opacity to the outline settings.
            case DrawingType.Rectangle:
                drawingBaseJson = new RectangleDrawingJson
                {
                    Parameters = CreateFillableDrawingParameters(drawingType),
                    Points = new Drawing2PointsJson
                    {
                        PointA = new DrawingPointJson(),
                        PointB = new DrawingPointJson()
                    }
                };
                break;
            // Text gets no per-type style: its parameters come from the text provider alone, and
            // its single point is the only one given an explicit name here.
            case DrawingType.Text:
                drawingBaseJson = new TextDrawingJson
                {
                    Parameters = CreateTextDrawingParameters(),
                    Point = new DrawingPointJson
                    {
                        Name = "pointA"
                    }
                };
                break;
            case DrawingType.Ellipse:
                drawingBaseJson = new EllipseDrawingJson
                {
                    Parameters = CreateFillableDrawingParameters(drawingType),
                    Points = new Drawing2PointsJson()
                    {
                        PointA = new DrawingPointJson(),
                        PointB = new DrawingPointJson()
                    }
                };
                break;
            case DrawingType.Triangle:
                drawingBaseJson = new TriangleDrawingJson
                {
                    Parameters = CreateFillableDrawingParameters(drawingType),
                    Points = new Drawing3PointsJson()
                    {
                        PointA = new DrawingPointJson(),
                        PointB = new DrawingPointJson(),
                        PointC = new DrawingPointJson()
                    }
                };
                break;
            // The three pitchfork variants share the line parameters and three points, but each
            // reads its levels from its own provider.
            case DrawingType.AndrewsPitchfork:
                drawingBaseJson = new AndrewsPitchforkDrawingJson
                {
                    Parameters = CreateCommonLineDrawingParameters(drawingType),
                    Points = new Drawing3PointsJson
                    {
                        PointA = new DrawingPointJson(),
                        PointB = new DrawingPointJson(),
                        PointC = new DrawingPointJson()
                    },
                    Levels = GetLastEditedLevels(_lastEditedPitchforkAndrewsLevels.Value.Levels)
                };
                break;
            case DrawingType.SchiffPitchfork:
                drawingBaseJson = new SchiffPitchforkDrawingJson
                {
                    Parameters = CreateCommonLineDrawingParameters(drawingType),
                    Points = new Drawing3PointsJson
                    {
                        PointA = new DrawingPointJson(),
                        PointB = new DrawingPointJson(),
                        PointC = new DrawingPointJson()
                    },
                    Levels = GetLastEditedLevels(_lastEditedPitchforkSchiffLevels.Value.Levels)
                };
                break;
            case DrawingType.ModifiedSchiffPitchfork:
                drawingBaseJson = new ModifiedSchiffPitchforkDrawingJson
                {
                    Parameters = CreateCommonLineDrawingParameters(drawingType),
                    Points = new Drawing3PointsJson
                    {
                        PointA = new DrawingPointJson(),
                        PointB = new DrawingPointJson(),
                        PointC = new DrawingPointJson()
                    },
                    Levels = GetLastEditedLevels(_lastEditedPitchforkModifiedSchiffLevels.Value.Levels)
                };
                break;
            case DrawingType.FibonacciArc:
                drawingBaseJson = new FibonacciArcDrawingJson
                {
                    Parameters = CreateCommonLineDrawingParameters(drawingType),
                    Points = new Drawing2PointsJson
                    {
                        PointA = new DrawingPointJson(),
                        PointB = new DrawingPointJson()
                    },
                    Levels = GetLastEditedLevels(_lastEditedFibonacciArcLevels.Value.Levels)
                };
                break;
            case DrawingType.FibonacciTimezones:
                drawingBaseJson = new FibonacciTimezonesDrawingJson
                {
                    Parameters = CreateCommonLineDrawingParameters(drawingType),
                    Points = new Drawing2PointsJson
                    {
                        PointA = new DrawingPointJson(),
                        PointB = new DrawingPointJson()
                    },
                    Levels = GetLastEditedLevels(_lastEditedFibonacciTimezonesLevels.Value.Levels)
                };
                break;
            // The fan reads price levels and time levels from the same provider into two separate
            // lists, both through the same mapping.
            case DrawingType.FibonacciFan:
                drawingBaseJson = new FibonacciFanDrawingJson
                {
                    Parameters = CreateFibonacciDrawingParametersJson(drawingType),
                    Points = new Drawing2PointsJson
                    {
                        PointA = new DrawingPointJson(),
                        PointB = new DrawingPointJson()
                    },
                    PriceLevels = GetLastEditedLevels(_lastEditedFibonacciFanLevels.Value.PriceLevels),
                    TimeLevels = GetLastEditedLevels(_lastEditedFibonacciFanLevels.Value.TimeLevels)
                };
                break;
            // The as-cast yields null when drawingInfo is some other subtype, and the builder then
            // leaves trade side and size unset; Distances starts as a newly constructed object.
            case DrawingType.RiskReward:
                drawingBaseJson = new RiskRewardDrawingJson
                {
                    Parameters = CreateRiskRewardDrawingParametersJson(drawingInfo as DrawingInfoRiskReward),
                    Points = new Drawing2PointsJson
                    {
                        PointA = new DrawingPointJson(),
                        PointB = new DrawingPointJson()
                    },
                    Distances = new RiskRewardDistancesJson()
                };
                break;
            // Any type without a case, including a newly added DrawingType value, throws
            // ArgumentOutOfRangeException before any id is generated.
            default:
                throw new ArgumentOutOfRangeException(nameof(drawingType), drawingType, null);
        }
        // Set after the switch, so every branch gets TypeName from the same value that chose it.
        drawingBaseJson.TypeName = drawingType;
        // cbp is the same reference as drawingBaseJson, so the Data assigned next lands on the
        // returned object.
        DrawingBaseJson cbp = drawingBaseJson;
        // A new id is requested from the guid service on each call, even for identical inputs, and
        // new drawings always start visible.
        drawingBaseJson.Data = new DrawingDataJson
        {
            DrawingId = _guidService.CreateNewGuidString(),
            SymbolName = symbolName,
            Visible = true
        };
        return cbp;
    }

    /// <summary>
    /// Shared by every builder whose parameter type is a CommonLineDrawingParametersJson; color,
    /// dash and width are looked up by drawingType, so each drawing type keeps its own last edited
    /// style, while the magnet is chart-wide.
    /// </summary>
    private void SetCommonLineDrawingParameters(CommonLineDrawingParametersJson parameters, DrawingType drawingType)
    {
        // Opacity is a percentage scaled to a byte: 50 gives 50 * 255 / 100 = 127 once the
        // fraction is dropped, and 100 gives 255; anything above 100 exceeds 255, and the checked
        // cast throws OverflowException.
        parameters.Color = _lastEditedDrawingParametersProvider.GetArgb(drawingType).WithAlpha(checked((byte)(_lastEditedDrawingParametersProvider.GetOpacity(drawingType) * 255 / 100)));
        // The stored dash number is cast straight to StrokeType; an enum cast does not check that
        // the number names a defined member.
        parameters.Stroke = (StrokeType)_lastEditedDrawingParametersProvider.GetLineDash(drawingType);
        parameters.Width = _lastEditedDrawingParametersProvider.GetLineWidth(drawingType);
        // The magnet comes from the chart default rather than from the per-type last edited
        // settings.
        parameters.Magnet = _chartDefaultMagnetTypeProvider.MagnetType;
    }

    /// <summary>
    /// Used for horizontal and vertical lines, the three pitchforks, and Fibonacci arc and
    /// timezones.
    /// </summary>
    private CommonLineDrawingParametersJson CreateCommonLineDrawingParameters(DrawingType drawingType)
    {
        var commonLineDrawingParameters = new CommonLineDrawingParametersJson();
        SetCommonLineDrawingParameters(commonLineDrawingParameters, drawingType);
        return commonLineDrawingParameters;
    }

    /// <summary>
    /// Fills trend-line parameters with the common line values only; CreateRayLineParameters builds
    /// on it, and trend and arrow lines use it as is.
    /// </summary>
    private CommonTrendLineParametersJson CreateCommonTrendLineParameters(DrawingType drawingType)
    {
        var commonTrendLineParameters = new CommonTrendLineParametersJson();
        SetCommonLineDrawingParameters(commonTrendLineParameters, drawingType);
        return commonTrendLineParameters;
    }

    /// <summary>
    /// Starts from the trend-line values looked up for the ray type, then forces Infinity and
    /// ShowAngle on whatever the stored settings are.
    /// </summary>
    private CommonTrendLineParametersJson CreateRayLineParameters(DrawingType drawingType)
    {
        CommonTrendLineParametersJson commonTrendLineParameters = CreateCommonTrendLineParameters(drawingType);
        commonTrendLineParameters.Infinity = true;
        commonTrendLineParameters.ShowAngle = true;

        return commonTrendLineParameters;
    }

    /// <summary>
    /// Only sets the common line values; any Fibonacci-specific fields keep their defaults.
    /// </summary>
    private FibonacciDrawingParametersJson CreateFibonacciDrawingParametersJson(DrawingType drawingType)
    {
        var fibonacciDrawingParameters = new FibonacciDrawingParametersJson();
        SetCommonLineDrawingParameters(fibonacciDrawingParameters, drawingType);

        return fibonacciDrawingParameters;
    }

    /// <summary>
    /// Unlike the other builders, no color is combined with an opacity here: risk and reward
    /// opacity are stored as percentages in their own fields, and the calculation mode comes from a
    /// separate provider.
    /// </summary>
    private RiskRewardDrawingParametersJson CreateRiskRewardDrawingParametersJson(DrawingInfoRiskReward drawingInfo)
    {
        var riskRewardDrawingParameters = new RiskRewardDrawingParametersJson
        {
            RiskColor = _lastEditedRiskRewardDrawingParametersProvider.GetRiskColor(),
            RiskWidth = _lastEditedRiskRewardDrawingParametersProvider.GetRiskLineWidth(),
            RiskStroke = (StrokeType)_lastEditedRiskRewardDrawingParametersProvider.GetRiskLineDash(),
            RiskOpacity = _lastEditedRiskRewardDrawingParametersProvider.GetRiskOpacityPercent(),
            RewardColor = _lastEditedRiskRewardDrawingParametersProvider.GetRewardColor(),
            RewardWidth = _lastEditedRiskRewardDrawingParametersProvider.GetRewardLineWidth(),
            RewardStroke = (StrokeType)_lastEditedRiskRewardDrawingParametersProvider.GetRewardLineDash(),
            RewardOpacity = _lastEditedRiskRewardDrawingParametersProvider.GetRewardOpacityPercent(),
            CalculationMode = _lastEditedRiskRewardDrawingCalculationModeProvider.GetCalculationMode(),
        };
        
        // Null when Create received info of another type under DrawingType.RiskReward; TradeSide
        // and Size then keep whatever the JSON type initializes them to.
        if (drawingInfo != null)
        {
            riskRewardDrawingParameters.TradeSide = drawingInfo.OrderDirection;
            riskRewardDrawingParameters.Size = drawingInfo.LotSize;
        }
        
        return riskRewardDrawingParameters;
    }

    /// <summary>
    /// Same common line values as the other line drawings; channel-specific fields are left at
    /// their defaults.
    /// </summary>
    private EquidistantChannelDrawingParametersJson CreateEquidistantChannelDrawingParameters(DrawingType drawingType)
    {
        var equidistantChannelDrawingParameters = new EquidistantChannelDrawingParametersJson();
        SetCommonLineDrawingParameters(equidistantChannelDrawingParameters, drawingType);

        return equidistantChannelDrawingParameters;
    }

    /// <summary>
    /// Outline and fill each pair their own color with their own opacity, scaled like the line
    /// opacity (80 percent gives 80 * 255 / 100 = 204), and a value over 100 percent makes the
    /// checked cast throw.
    /// </summary>
    private FillableDrawingParametersJson CreateFillableDrawingParameters(DrawingType drawingType)
    {
        return new FillableDrawingParametersJson
        {
            Color = _lastEditedFillableDrawingParametersProvider.GetArgb(drawingType).WithAlpha(checked((byte)(_lastEditedFillableDrawingParametersProvider.GetOpacity(drawingType) * 255 / 100))),
            FillColor = _lastEditedFillableDrawingParametersProvider.GetFillArgb(drawingType).WithAlpha(checked((byte)(_lastEditedFillableDrawingParametersProvider.GetFillOpacity(drawingType) * 255 / 100))),
            Stroke = (StrokeType)_lastEditedFillableDrawingParametersProvider.GetLineDash(drawingType),
            Width = _lastEditedFillableDrawingParametersProvider.GetLineWidth(drawingType),
            Magnet = _chartDefaultMagnetTypeProvider.MagnetType
        };
    }

    /// <summary>
    /// The text provider is read without a drawingType, and no width, dash or magnet is set on text
    /// parameters.
    /// </summary>
    private TextDrawingParametersJson CreateTextDrawingParameters()
    {
        // Border, text and background each pair a color with its own opacity percent, scaled to a
        // byte the same way.
        return new TextDrawingParametersJson
        {
            LineColor = _lastEditedTextDrawingParametersProvider.GetBorderArgb().WithAlpha(checked((byte)(_lastEditedTextDrawingParametersProvider.GetBorderOpacity() * 255 / 100))),
            TextColor = _lastEditedTextDrawingParametersProvider.GetTextArgb().WithAlpha(checked((byte)(_lastEditedTextDrawingParametersProvider.GetTextOpacity() * 255 / 100))),
            BackgroundColor = _lastEditedTextDrawingParametersProvider.GetBackgroundArgb().WithAlpha(checked((byte)(_lastEditedTextDrawingParametersProvider.GetBackgroundOpacity() * 255 / 100))),
            FontSize = _lastEditedTextDrawingParametersProvider.GetTextSize()
        };
    }

    /// <summary>
    /// Copies each last edited level into a new DrawingLevelJson and materializes the result with
    /// ToList, so the list no longer follows the source sequence; an empty source yields an empty
    /// list.
    /// </summary>
    private static List<DrawingLevelJson> GetLastEditedLevels(IEnumerable<IDrawingLevel> lastEditedLevels)
    {
        // Percentage is converted to the decimal Value, IsDisplayed becomes Active, and the dash
        // number is cast to StrokeType without a range check.
        return lastEditedLevels.Select(level => new DrawingLevelJson
        {
            Value = (decimal)level.Percentage,
            Active = level.IsDisplayed,
            Stroke = (StrokeType)level.LineDash,
            Width = level.LineWidth,
            Color = level.Argb
        }).ToList();
    }
}
