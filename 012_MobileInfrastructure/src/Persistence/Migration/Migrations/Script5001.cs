/*
 * Converts stored per-ctid chart settings, frame periods, drawings and indicators from an
 * object-storage collection into one JSON chart file per ctid. MigrateCharts is the entry point.
 * For each ctid it builds a ChartJson from the settings item and gets the period from
 * GetFramePeriod. It then fills drawings with AddDrawings and panels and indicators with
 * AddIndicators, then serializes and writes the result. The readers GetInt, GetNullableInt,
 * GetNullableDecimal, GetColor, GetPoint, Get2Points, Get3Points and GetLevels turn most missing
 * or mistyped values into defaults or nulls, so gaps in stored data mostly produce default
 * settings rather than errors. Nothing is shared between ctids except the storages read at the
 * start.
 */
using System.Drawing;
using System.Text.Json;
using System.Text.Json.Serialization;
using Core.Mapper;
using Core.Tools.Extensions;
using Core.Tools.FileManagement;
using Core.Tools.System;
using Mobile.AlgoModel.Metadata;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Magnet;
using Mobile.Domain.TickCharts;
using Mobile.Domain.TrendBars;

namespace Mobile.Infrastructure.Persistence.Migration.Migrations;

/// <summary>
/// Holds no state; every member is static, and each MigrateCharts call works only from the storage
/// collection it receives and the static CommonInfrastructureServices accessors.
/// </summary>
public class Script5001
{
    /// <summary>
    /// Reads the per-ctid chart settings storage and writes one JSON file per ctid entry under the
    /// settings directory's charts folder. It returns without writing anything when the settings
    /// storage or its Items dictionary is absent.
    /// </summary>
    public static void MigrateCharts(IStorageCollection storageCollection)
    {
        // A missing ChartSettingsServicePerCtidMemento storage, or a null one, means there is
        // nothing to migrate, so the method returns before touching the file system.
        if (!storageCollection.TryGetStorage("ChartSettingsServicePerCtidMemento", out var perCtidMemento) ||
            perCtidMemento == null)
            return;

        // Items must be a dictionary keyed by ctid; any other shape, including null, also ends the
        // migration before the loop, so no file is written.
        if (perCtidMemento["Items"] is not Dictionary<long, IObjectStorage> perCtidItems)
            return;

        // The result of this lookup is not checked: a missing storage leaves the variable null,
        // and AddDrawings reads it through ?. access, so that case simply yields no drawings.
        storageCollection.TryGetStorage("AllDrawingsMemento", out var drawingsMemento);
        // Likewise unchecked; a null period storage makes GetFramePeriod return "M1" for every
        // ctid.
        storageCollection.TryGetStorage("MobileChartFramePeriodPerCtidMemento", out var perCtidPeriodMemento);
        // Each ctid key produces its own chart file. The same drawings memento is passed for every
        // ctid, so each file receives every drawing from it regardless of the drawing's
        // SymbolName.
        foreach (var pair in perCtidItems)
        {
            var settingMemento = pair.Value;

            // Options is a bit set; a missing or non-numeric value reads as 0, which makes every
            // Show flag below false.
            var options = GetInt(settingMemento, "Options");

            // TrendBarPlotType 0 to 4 picks a named chart type, and any other value, including a
            // missing one read as 0, ends up as BarChart. Each Show flag tests one bit of options:
            // for example options = 133 (1 + 4 + 128) sets ShowAsk, ShowGrid and ShowPositions and
            // clears the rest. Bit 32 and bits above 1024 are not read. Active is always true.
            var chart = new ChartJson
            {
                GeneralSettings = new GeneralSettingsJson
                {
                    Period = GetFramePeriod(perCtidPeriodMemento, pair.Key),
                    ChartType = GetInt(settingMemento, "TrendBarPlotType") switch
                    {
                        0 => "BarChart",
                        1 => "CandleStick",
                        2 => "LineCharts",
                        3 => "DotsChart",
                        4 => "AreaChart",
                        _ => "BarChart"
                    },
                    Active = true
                },
                ChartOptions = new ChartOptionsJson
                {
                    ShowAsk = (options & 1) != 0,
                    ShowBid = (options & 2) != 0,
                    ShowGrid = (options & 4) != 0,
                    ShowPeriodSeparators = (options & 8) != 0,
                    ShowVolume = (options & 16) != 0,
                    ShowTargets = (options & 64) != 0,
                    ShowPositions = (options & 128) != 0,
                    ShowOrders = (options & 256) != 0,
                    ShowIndicatorTitles = (options & 512) != 0,
                    ShowPriceAlerts = (options & 1024) != 0,
                }
            };

            // Both helpers assign new lists onto the chart built above. AddIndicators also creates
            // the main panel, so it runs for every ctid even when no indicators are stored.
            AddDrawings(chart, drawingsMemento);
            AddIndicators(chart, settingMemento);

            // JsonStringEnumConverter makes enum-typed values such as StrokeType, MagnetType and
            // DrawingType serialize as their names instead of numbers.
            var options1 = new JsonSerializerOptions
            {
                Converters = { new JsonStringEnumConverter() }
            };
            // Serialization sits outside the try block below, so an exception thrown here leaves
            // MigrateCharts and no further ctids are processed.
            var settingsChart = JsonSerializer.Serialize(chart, options1);

            // Example: ctid 12345 is written to <settings directory>/charts/12345.json, so the
            // ctid key alone names the file.
            var chartsFilePath = Path.Combine(
                CommonInfrastructureServices.ApplicationSettingsFolderPathService.GetSettingsDirectory(), "charts",
                $"{pair.Key}.json");

            var fileService = CommonInfrastructureServices.FileService;

            // When CreateDirectoryIfNeeded returns false, any file already at the target path is
            // removed and this ctid is skipped, while the loop goes on with the remaining ctids.
            if (!fileService.CreateDirectoryIfNeeded(Path.GetDirectoryName(chartsFilePath).NotNull()))
            {
                fileService.TryDeleteFile(chartsFilePath);
                continue;
            }

            if (!fileService.CreateDirectoryIfNeeded(Path.GetDirectoryName(chartsFilePath).NotNull()))
            {
                fileService.TryDeleteFile(chartsFilePath);
                continue;
            }

            // A failed write is swallowed after TryDeleteFile is called on the path, so a
            // partially written file is removed where deletion succeeds and the loop continues
            // with the next ctid.
            try
            {
                fileService.WriteAllText(chartsFilePath, settingsChart);
            }
            catch (Exception)
            {
                fileService.TryDeleteFile(chartsFilePath);
            }
        }
    }

    /// <summary>
    /// Returns the period code for one ctid. It falls back to "M1" when the periods memento, its
    /// Items dictionary, the ctid's entry, the period type or the matching sub-value is missing or
    /// not listed. Each period type reads its own sub-field: TimeFrame, TickBarVolume, RenkoHeight
    /// or RangeHeight.
    /// </summary>
    private static string GetFramePeriod(DynamicVariantType? perCtidFramePeriods, long ctid)
    {
        if (perCtidFramePeriods?["Items"] is not Dictionary<long, IObjectStorage> periods)
            return "M1";

        // A ctid that has settings but no stored period entry gets the default M1 code.
        if (!periods.TryGetValue(ctid, out var period))
            return "M1";

        // The stored int is cast to the enum without a range check. A number that names no
        // ChartFramePeriodType matches no case, and a missing value gives null and skips the
        // switch. Either way the method reaches the final M1 return.
        var periodType = GetNullableInt(period, "ChartFramePeriodType") is { } pt
            ? (ChartFramePeriodType)pt
            : (ChartFramePeriodType?)null;

        if (periodType != null)
            switch (periodType)
            {
                case ChartFramePeriodType.TimeBar:
                    // TimeBar periods map to M, H, D, W and MN codes, e.g. TimeFrame.Hour4 becomes
                    // "H4" and TimeFrame.Month "MN1". A missing TimeFrame converts to null,
                    // matches no case and breaks out to M1.
                    switch (GetNullableInt(period, "TimeFrame") is { } tf ? (TimeFrame)tf : (TimeFrame?)null)
                    {
                        case TimeFrame.Minute:
                            return "M1";
                        case TimeFrame.Minute2:
                            return "M2";
                        case TimeFrame.Minute3:
                            return "M3";
                        case TimeFrame.Minute4:
                            return "M4";
                        case TimeFrame.Minute5:
                            return "M5";
                        case TimeFrame.Minute6:
                            return "M6";
                        case TimeFrame.Minute7:
                            return "M7";
                        case TimeFrame.Minute8:
                            return "M8";
                        case TimeFrame.Minute9:
                            return "M9";
                        case TimeFrame.Minute10:
                            return "M10";
                        case TimeFrame.Minute15:
                            return "M15";
                        case TimeFrame.Minute20:
                            return "M20";
                        case TimeFrame.Minute30:
                            return "M30";
                        case TimeFrame.Minute45:
                            return "M45";
                        case TimeFrame.Hour:
                            return "H1";
                        case TimeFrame.Hour2:
                            return "H2";
                        case TimeFrame.Hour3:
                            return "H3";
                        case TimeFrame.Hour4:
                            return "H4";
                        case TimeFrame.Hour6:
                            return "H6";
                        case TimeFrame.Hour8:
                            return "H8";
                        case TimeFrame.Hour12:
                            return "H12";
                        case TimeFrame.Day:
                            return "D1";
                        case TimeFrame.Day2:
                            return "D2";
                        case TimeFrame.Day3:
                            return "D3";
                        case TimeFrame.Week:
                            return "W1";
                        case TimeFrame.Month:
                            return "MN1";
                    }

                    // Breaking out instead of returning sends every unmatched TimeFrame to the
                    // shared M1 fallback at the end.
                    break;
                case ChartFramePeriodType.HeikenAshiBar:
                    // Heiken Ashi uses the same TimeFrame table with an HA prefix, e.g. Minute15
                    // becomes "HAM15" and Day "HAD1"; unmatched values again break out to M1.
                    switch (GetNullableInt(period, "TimeFrame") is { } haTf ? (TimeFrame)haTf : (TimeFrame?)null)
                    {
                        case TimeFrame.Minute:
                            return "HAM1";
                        case TimeFrame.Minute2:
                            return "HAM2";
                        case TimeFrame.Minute3:
                            return "HAM3";
                        case TimeFrame.Minute4:
                            return "HAM4";
                        case TimeFrame.Minute5:
                            return "HAM5";
                        case TimeFrame.Minute6:
                            return "HAM6";
                        case TimeFrame.Minute7:
                            return "HAM7";
                        case TimeFrame.Minute8:
                            return "HAM8";
                        case TimeFrame.Minute9:
                            return "HAM9";
                        case TimeFrame.Minute10:
                            return "HAM10";
                        case TimeFrame.Minute15:
                            return "HAM15";
                        case TimeFrame.Minute20:
                            return "HAM20";
                        case TimeFrame.Minute30:
                            return "HAM30";
                        case TimeFrame.Minute45:
                            return "HAM45";
                        case TimeFrame.Hour:
                            return "HAH1";
                        case TimeFrame.Hour2:
                            return "HAH2";
                        case TimeFrame.Hour3:
                            return "HAH3";
                        case TimeFrame.Hour4:
                            return "HAH4";
                        case TimeFrame.Hour6:
                            return "HAH6";
                        case TimeFrame.Hour8:
                            return "HAH8";
                        case TimeFrame.Hour12:
                            return "HAH12";
                        case TimeFrame.Day:
                            return "HAD1";
                        case TimeFrame.Day2:
                            return "HAD2";
                        case TimeFrame.Day3:
                            return "HAD3";
                        case TimeFrame.Week:
                            return "HAW1";
                        case TimeFrame.Month:
                            return "HAMN1";
                    }

                    break;
                case ChartFramePeriodType.TickBar:
                    // Tick bars map each listed TickBarVolume member to T plus its tick count,
                    // e.g. Ticks250 becomes "T250". A missing or unlisted volume falls to M1.
                    switch (GetNullableInt(period, "TickBarVolume") is { } tickBarVolume
                        ? (TickBarVolume)tickBarVolume
                        : (TickBarVolume?)null)
                    {
                        case TickBarVolume.Ticks1:
                            return "T1";
                        case TickBarVolume.Ticks2:
                            return "T2";
                        case TickBarVolume.Ticks3:
                            return "T3";
                        case TickBarVolume.Ticks4:
                            return "T4";
                        case TickBarVolume.Ticks5:
                            return "T5";
                        case TickBarVolume.Ticks6:
                            return "T6";
                        case TickBarVolume.Ticks7:
                            return "T7";
                        case TickBarVolume.Ticks8:
                            return "T8";
                        case TickBarVolume.Ticks9:
                            return "T9";
                        case TickBarVolume.Ticks10:
                            return "T10";
                        case TickBarVolume.Ticks15:
                            return "T15";
                        case TickBarVolume.Ticks20:
                            return "T20";
                        case TickBarVolume.Ticks25:
                            return "T25";
                        case TickBarVolume.Ticks30:
                            return "T30";
                        case TickBarVolume.Ticks40:
                            return "T40";
                        case TickBarVolume.Ticks50:
                            return "T50";
                        case TickBarVolume.Ticks60:
                            return "T60";
                        case TickBarVolume.Ticks80:
                            return "T80";
                        case TickBarVolume.Ticks90:
                            return "T90";
                        case TickBarVolume.Ticks100:
                            return "T100";
                        case TickBarVolume.Ticks150:
                            return "T150";
                        case TickBarVolume.Ticks200:
                            return "T200";
                        case TickBarVolume.Ticks250:
                            return "T250";
                        case TickBarVolume.Ticks300:
                            return "T300";
                        case TickBarVolume.Ticks500:
                            return "T500";
                        case TickBarVolume.Ticks750:
                            return "T750";
                        case TickBarVolume.Ticks1000:
                            return "T1000";
                    }

                    break;
                case ChartFramePeriodType.Renko:
                    // Renko compares the raw stored height rather than an enum value. A height of
                    // 35 gives "Re35", while a height not in the list, such as 11, breaks out and
                    // the chart gets M1.
                    switch (GetNullableInt(period, "RenkoHeight"))
                    {
                        case 1:
                            return "Re1";
                        case 2:
                            return "Re2";
                        case 3:
                            return "Re3";
                        case 4:
                            return "Re4";
                        case 5:
                            return "Re5";
                        case 6:
                            return "Re6";
                        case 7:
                            return "Re7";
                        case 8:
                            return "Re8";
                        case 9:
                            return "Re9";
                        case 10:
                            return "Re10";
                        case 15:
                            return "Re15";
                        case 20:
                            return "Re20";
                        case 25:
                            return "Re25";
                        case 30:
                            return "Re30";
                        case 35:
                            return "Re35";
                        case 40:
                            return "Re40";
                        case 45:
                            return "Re45";
                        case 50:
                            return "Re50";
                        case 100:
                            return "Re100";
                        case 150:
                            return "Re150";
                        case 200:
                            return "Re200";
                        case 300:
                            return "Re300";
                        case 500:
                            return "Re500";
                        case 800:
                            return "Re800";
                        case 1000:
                            return "Re1000";
                        case 2000:
                            return "Re2000";
                    }

                    break;
                case ChartFramePeriodType.Range:
                    // Range accepts a different set of heights than Renko: 8 gives "Ra8", but 6
                    // and 7, which Renko accepts, fall back to M1 here.
                    switch (GetNullableInt(period, "RangeHeight"))
                    {
                        case 1:
                            return "Ra1";
                        case 2:
                            return "Ra2";
                        case 3:
                            return "Ra3";
                        case 4:
                            return "Ra4";
                        case 5:
                            return "Ra5";
                        case 8:
                            return "Ra8";
                        case 10:
                            return "Ra10";
                        case 20:
                            return "Ra20";
                        case 30:
                            return "Ra30";
                        case 50:
                            return "Ra50";
                        case 80:
                            return "Ra80";
                        case 100:
                            return "Ra100";
                        case 150:
                            return "Ra150";
                        case 200:
                            return "Ra200";
                        case 300:
                            return "Ra300";
                        case 500:
                            return "Ra500";
                        case 800:
                            return "Ra800";
                        case 1000:
                            return "Ra1000";
                        case 2000:
                            return "Ra2000";
                        case 5000:
                            return "Ra5000";
                        case 7500:
                            return "Ra7500";
                        case 10000:
                            return "Ra10000";
                    }

                    break;
            }

        // This is the shared fallback for every case that broke out of a switch, so an unmapped
        // stored period becomes the same code TimeFrame.Minute maps to, without any error.
        return "M1";
    }

    /// <summary>
    /// Converts each entry of the memento's Drawings list into a typed drawing JSON object chosen
    /// by its stored Type string, and appends the ones it recognises to chartJson.Drawings.
    /// </summary>
    private static void AddDrawings(ChartJson chartJson, DynamicVariantType? drawingsMemento)
    {
        // The list is replaced before any check, so a chart with no drawings memento still
        // serializes an empty Drawings list rather than null.
        chartJson.Drawings = new List<DrawingBaseJson>();

        // Drawings must be a List<IObjectStorage>; any other type, or a null memento, leaves the
        // list empty.
        if (drawingsMemento?["Drawings"] is not List<IObjectStorage> drawings) return;

        foreach (var drawing in drawings)
        {
            // Type selects the JSON shape in the switch below. A missing or non-string Type gives
            // null, which matches only the discard arm, so the drawing is skipped.
            var drawingType = drawing.GetData("Type") as string;
            // Visible is always true, and Locked is true only when IsLocked is stored as a boolean
            // true; a missing or non-bool value counts as unlocked.
            var data = new DrawingDataJson
            {
                DrawingId = drawing.GetData("InstanceId") as string,
                Locked = (drawing.GetData("IsLocked") as bool?) == true,
                Visible = true,
                SymbolName = drawing.GetData("SymbolName") as string
            };

            // These values are read once and reused by every arm of the switch. LineDash and
            // MagnetType default to 0 before their enum casts, and LineWidth defaults to 1.
            var lineStroke = (StrokeType)GetInt(drawing, "LineDash");
            var lineWidth = GetInt(drawing, "LineWidth", 1);
            // Example: OpacityPercent 40 with a stored color gives alpha 255 * 40 / 100 = 102. An
            // OpacityPercent above 100 or below 0 makes GetColor throw, and nothing in this method
            // catches it.
            var lineColor = GetColor(drawing.GetData("Color"), GetNullableInt(drawing, "OpacityPercent"));
            // The stored int is cast straight to MagnetType, so a number naming no member is kept
            // as that raw value.
            var magnetType = (MagnetType)GetInt(drawing, "MagnetType");

            // The Type string picks the JSON class. Horizontal and vertical lines take one Price
            // or one DateTime, and text takes its top-left point. Trend, ray, arrow, rectangle,
            // ellipse, equidistant channel, retracement, arc, timezones and fan take two points.
            // Expansion, triangle and pitchforks take three. PitchforkType 0, 1 and 2 select
            // Andrews, Schiff and modified Schiff, with a missing value read as 0. Any other
            // PitchforkType gives null, as an unknown Type does. Text sizes default to 1 and
            // channel Distance to 0. Fans read separate PriceLevels and TimeLevels lists.
            DrawingBaseJson getNewDrawingWithStroke1Point =
                drawingType switch
                {
                    "HorizontalLineSettings" => new HorizontalLineDrawingJson
                    {
                        TypeName = DrawingType.HorizontalLine,
                        Data = data,
                        Parameters = new CommonLineDrawingParametersJson
                        {
                            Stroke = lineStroke,
                            Width = lineWidth,
                            Color = lineColor,
                            Magnet = magnetType
                        },
                        Point =
                            new HorizontalLinePointJson { Price = GetNullableDecimal(drawing, "Price") }
                    },
                    "VerticalLineSettings" => new VerticalLineDrawingJson
                    {
                        TypeName = DrawingType.VerticalLine,
                        Data = data,
                        Parameters = new CommonLineDrawingParametersJson
                        {
                            Stroke = lineStroke,
                            Width = lineWidth,
                            Color = lineColor,
                            Magnet = magnetType
                        },
                        Point =
                            new VerticalLinePointJson
                                { Date = drawing.GetData("DateTime") as DateTime? }
                    },
                    "TrendLineLineSettings" => new TrendLineDrawingJson
                    {
                        TypeName = DrawingType.TrendLine,
                        Data = data,
                        Parameters = new CommonTrendLineParametersJson
                        {
                            Stroke = lineStroke,
                            Width = lineWidth,
                            Color = lineColor,
                            Magnet = magnetType,
                            Infinity = (drawing.GetData("ExtendToInfinity") as bool?) == true,
                            ShowAngle = (drawing.GetData("ShowAngle") as bool?) == true
                        },
                        Points = Get2Points(drawing, "DateTimeStart", "PriceStart", "DateTimeEnd", "PriceEnd")
                    },
                    "RaySettings" => new RayLineDrawingJson
                    {
                        TypeName = DrawingType.RayLine,
                        Data = data,
                        Parameters = new CommonTrendLineParametersJson
                        {
                            Stroke = lineStroke,
                            Width = lineWidth,
                            Color = lineColor,
                            Magnet = magnetType,
                            Infinity = (drawing.GetData("ExtendToInfinity") as bool?) == true,
                            ShowAngle = (drawing.GetData("ShowAngle") as bool?) == true
                        },
                        Points = Get2Points(drawing, "DateTimeStart", "PriceStart", "DateTimeEnd", "PriceEnd")
                    },
                    "ArrowLineSettings" => new ArrowLineDrawingJson
                    {
                        TypeName = DrawingType.ArrowLine,
                        Data = data,
                        Parameters = new CommonTrendLineParametersJson
                        {
                            Stroke = lineStroke,
                            Width = lineWidth,
                            Color = lineColor,
                            Magnet = magnetType,
                            Infinity = (drawing.GetData("ExtendToInfinity") as bool?) == true,
                            ShowAngle = (drawing.GetData("ShowAngle") as bool?) == true
                        },
                        Points = Get2Points(drawing, "DateTimeStart", "PriceStart", "DateTimeEnd", "PriceEnd")
                    },
                    "TextMementoSettings" => new TextDrawingJson
                    {
                        TypeName = DrawingType.Text,
                        Data = data,
                        Parameters = new TextDrawingParametersJson
                        {
                            Width = GetInt(drawing, "WidthInDp", 1),
                            Height = GetInt(drawing, "HeightInDp", 1),
                            Text = drawing.GetData("Text") as string,
                            Bold = (drawing.GetData("IsBold") as bool?) == true,
                            Italic = (drawing.GetData("IsItalic") as bool?) == true,
                            FontSize = GetInt(drawing, "TextSize", 1),
                            LineColor = lineColor,
                            Magnet = magnetType,
                            TextColor = GetColor(drawing.GetData("TextColor"),
                                GetNullableInt(drawing, "TextColorOpacityPercent")),
                            BackgroundColor = GetColor(drawing.GetData("BackgroundColor"),
                                GetNullableInt(drawing, "BackgroundColorOpacityPercent"))
                        },
                        Point = GetPoint(drawing, "TopLeftPointMementoDateTime", "TopLeftPointMementoPrice")
                    },
                    "FibonacciRetracementMementoSettings" => new FibonacciRetracementDrawingJson
                    {
                        TypeName = DrawingType.FibonacciRetracement,
                        Data = data,
                        Parameters = new FibonacciDrawingParametersJson
                        {
                            Stroke = lineStroke,
                            Width = lineWidth,
                            Color = lineColor,
                            Magnet = magnetType,
                            DisplayPrices = (drawing.GetData("ShowPrices") as bool?) == true
                        },
                        Points = Get2Points(drawing, "DateTimeStart", "PriceStart", "DateTimeEnd", "PriceEnd"),
                        Levels = GetLevels(drawing, "Levels"),
                    },
                    "FibonacciArcSettings" => new FibonacciArcDrawingJson
                    {
                        TypeName = DrawingType.FibonacciArc,
                        Data = data,
                        Parameters = new CommonLineDrawingParametersJson
                        {
                            Stroke = lineStroke,
                            Width = lineWidth,
                            Color = lineColor,
                            Magnet = magnetType
                        },
                        Points = Get2Points(drawing, "DateTimeStart", "PriceStart", "DateTimeEnd", "PriceEnd"),
                        Levels = GetLevels(drawing, "Levels"),
                    },
                    "FibonacciExpansionMementoSettings" => new FibonacciExpansionDrawingJson
                    {
                        TypeName = DrawingType.FibonacciExpansion,
                        Data = data,
                        Parameters = new FibonacciDrawingParametersJson
                        {
                            Stroke = lineStroke,
                            Width = lineWidth,
                            Color = lineColor,
                            Magnet = magnetType,
                            DisplayPrices = (drawing.GetData("ShowPrices") as bool?) == true
                        },
                        Points = Get3Points(drawing, "DateTimeA", "PriceA", "DateTimeB", "PriceB", "DateTimeC",
                            "PriceC"),
                        Levels = GetLevels(drawing, "Levels"),
                    },
                    "FibonacciTimezonesMementoSettings" => new FibonacciTimezonesDrawingJson
                    {
                        TypeName = DrawingType.FibonacciTimezones,
                        Data = data,
                        Parameters = new CommonLineDrawingParametersJson
                        {
                            Stroke = lineStroke,
                            Width = lineWidth,
                            Color = lineColor,
                            Magnet = magnetType
                        },
                        Points = Get2Points(drawing, "DateTimeStart", "PriceStart", "DateTimeEnd", "PriceEnd"),
                        Levels = GetLevels(drawing, "Levels"),
                    },
                    "FibonacciFanSettings" => new FibonacciFanDrawingJson
                    {
                        TypeName = DrawingType.FibonacciFan,
                        Data = data,
                        Parameters = new FibonacciDrawingParametersJson
                        {
                            Stroke = lineStroke,
                            Width = lineWidth,
                            Color = lineColor,
                            Magnet = magnetType,
                            DisplayPrices = (drawing.GetData("ShowPrices") as bool?) == true
                        },
                        Points = Get2Points(drawing, "DateTimeStart", "PriceStart", "DateTimeEnd", "PriceEnd"),
                        PriceLevels = GetLevels(drawing, "PriceLevels"),
                        TimeLevels = GetLevels(drawing, "TimeLevels"),
                    },
                    "PitchforkMemento" => GetInt(drawing, "PitchforkType") switch
                    {
                        0 => new AndrewsPitchforkDrawingJson
                        {
                            TypeName = DrawingType.AndrewsPitchfork,
                            Data = data,
                            Parameters = new CommonLineDrawingParametersJson
                            {
                                Stroke = lineStroke,
                                Width = lineWidth,
                                Color = lineColor,
                                Magnet = magnetType
                            },
                            Points = Get3Points(drawing, "DateTimePointA", "PricePointA", "DateTimePointB",
                                "PricePointB", "DateTimePointC", "PricePointC"),
                            Levels = GetLevels(drawing, "Levels"),
                        },
                        1 => new SchiffPitchforkDrawingJson
                        {
                            TypeName = DrawingType.SchiffPitchfork,
                            Data = data,
                            Parameters = new CommonLineDrawingParametersJson
                            {
                                Stroke = lineStroke,
                                Width = lineWidth,
                                Color = lineColor,
                                Magnet = magnetType
                            },
                            Points = Get3Points(drawing, "DateTimePointA", "PricePointA", "DateTimePointB",
                                "PricePointB", "DateTimePointC", "PricePointC"),
                            Levels = GetLevels(drawing, "Levels"),
                        },
                        2 => new ModifiedSchiffPitchforkDrawingJson
                        {
                            TypeName = DrawingType.ModifiedSchiffPitchfork,
                            Data = data,
                            Parameters = new CommonLineDrawingParametersJson
                            {
                                Stroke = lineStroke,
                                Width = lineWidth,
                                Color = lineColor,
                                Magnet = magnetType
                            },
                            Points = Get3Points(drawing, "DateTimePointA", "PricePointA", "DateTimePointB",
                                "PricePointB", "DateTimePointC", "PricePointC"),
                            Levels = GetLevels(drawing, "Levels"),
                        },
                        _ => null
                    },
                    "EquidistantPriceChannelSettings" => new EquidistantChannelDrawingJson
                    {
                        TypeName = DrawingType.EquidistantChannel,
                        Data = data,
                        Parameters = new EquidistantChannelDrawingParametersJson
                        {
                            Stroke = lineStroke,
                            Width = lineWidth,
                            Color = lineColor,
                            Magnet = magnetType,
                            Infinity = (drawing.GetData("ExtendToInfinity") as bool?) == true,
                            ShowAngle = (drawing.GetData("ShowAngle") as bool?) == true,
                            Distance = GetNullableDecimal(drawing, "Distance") ?? 0
                        },
                        Points = Get2Points(drawing, "DateTimeStart", "PriceStart", "DateTimeEnd", "PriceEnd"),
                    },
                    "RectangleMementoSettings" => new RectangleDrawingJson
                    {
                        TypeName = DrawingType.Rectangle,
                        Data = data,
                        Parameters = new FillableDrawingParametersJson
                        {
                            Stroke = lineStroke,
                            Width = lineWidth,
                            Color = lineColor,
                            Magnet = magnetType
                        },
                        Points = Get2Points(drawing, "TopLeftPointMementoDateTime", "TopLeftPointMementoPrice",
                            "BottomRightPointMementoDateTime", "BottomRightPointMementoPrice"),
                    },
                    "TriangleMemento" => new TriangleDrawingJson
                    {
                        TypeName = DrawingType.Triangle,
                        Data = data,
                        Parameters = new FillableDrawingParametersJson
                        {
                            Stroke = lineStroke,
                            Width = lineWidth,
                            Color = lineColor,
                            Magnet = magnetType
                        },
                        Points = Get3Points(drawing, "PointAMementoDateTime", "PointAMementoPrice",
                            "PointBMementoDateTime", "PointBMementoPrice", "PointCMementoDateTime", "PointCMementoPrice")
                    },
                    "EllipseMementoSettings" => new EllipseDrawingJson
                    {
                        TypeName = DrawingType.Ellipse,
                        Data = data,
                        Parameters = new FillableDrawingParametersJson
                        {
                            Stroke = lineStroke,
                            Width = lineWidth,
                            Color = lineColor,
                            Magnet = magnetType
                        },
                        Points = Get2Points(drawing, "TopLeftPointMementoDateTime", "TopLeftPointMementoPrice",
                            "BottomRightPointMementoDateTime", "BottomRightPointMementoPrice"),
                    },
                    _ => null
                };

            // Null results from unknown types or pitchfork variants are dropped, so those drawings
            // do not appear in the migrated chart and no error is raised.
            if (getNewDrawingWithStroke1Point != null)
                chartJson.Drawings.Add(getNewDrawingWithStroke1Point);
        }
    }

    /// <summary>
    /// Builds the panel layout and the indicator list. One main panel is always created and overlay
    /// indicators go onto it. Every other indicator gets a new panel of its own. Finally, each
    /// panel's mobile Size is set from the total panel count.
    /// </summary>
    private static void AddIndicators(ChartJson chartJson, IObjectStorage settingMemento)
    {
        // This is only the main panel's starting Size. The sizing loop at the end replaces it,
        // except when no Indicators list is stored: the method then returns early and the main
        // panel keeps Size 1.
        var mainPanelCount = 1;
        chartJson.ChartPanels = new List<ChartPanelJson>();
        chartJson.Indicators = new List<IndicatorJson>();

        // A fresh GUID per migration run, so panel ids differ between runs for the same ctid.
        // Overlay indicators reference this id as their PanelId.
        var mainPanelId = Guid.NewGuid().ToString();

        var mainChartPanel = new ChartPanelJson
        {
            PanelId = mainPanelId,
            IsMainChartPanel = true,
            Mobile = new ChartPanelMobileJson
            {
                IsPinned = false,
                Size = mainPanelCount
            }
        };

        chartJson.ChartPanels.Add(mainChartPanel);

        // Order numbers for separate indicator panels start at 1 and grow by one per non-overlay
        // indicator; the main panel gets no Order.
        var panelOrder = 1;

        // Indicators must enumerate as IObjectStorage entries; anything else ends the method here,
        // before panel sizing.
        if (settingMemento.GetData("Indicators") is not IEnumerable<IObjectStorage> indicatorMementos)
            return;

        foreach (var indicatorMemento in indicatorMementos)
        {
            // TypeId is matched against each metadata entry's TypeGuid.ToString() using ordinal
            // string equality, both here and in AddIndicator.
            var typeId = (string)indicatorMemento.GetData("TypeId");

            // Any exception while placing one indicator is swallowed, so the remaining indicators
            // still migrate. Examples are an overflow in the order counter, a duplicate key in
            // AddIndicator, or SingleOrDefault finding two matches. A panel added before the
            // failure stays in ChartPanels.
            try
            {
                // FirstOrDefault accepts several metadata entries sharing a GUID, while
                // AddIndicator uses SingleOrDefault and throws in that case. An unknown TypeId
                // yields false here and takes the separate-panel branch, where AddIndicator then
                // returns without adding an indicator.
                var isIndicatorOverlay = StaticIndicatorMetadata.Metadatas.FirstOrDefault(i => i.TypeGuid.ToString()
                    .Equals(typeId))?.IsOverlay ?? false;

                if (isIndicatorOverlay)
                    AddIndicator(chartJson, indicatorMemento, mainPanelId);
                else
                {
                    // The panel is added before AddIndicator runs, so the indicator's PanelId
                    // refers to a panel already in ChartPanels.
                    var panelId = Guid.NewGuid().ToString();

                    chartJson.ChartPanels.Add(new ChartPanelJson
                    {
                        PanelId = panelId,
                        Order = checked(panelOrder++),
                        Mobile = new ChartPanelMobileJson()
                    });

                    AddIndicator(chartJson, indicatorMemento, panelId);
                }
            }
            catch
            {
                /* ignored */
            }
        }

        // Sizing runs after all panels exist because each share depends on the final count. With
        // three panels, the main panel gets 0.5 and each of the other two 0.25. With five panels,
        // the main panel gets 0.5 and each of the four others 0.2.
        foreach (var panel in chartJson.ChartPanels)
        {
            var mobilePanel = panel.Mobile;

            // With two panels the main panel gets 0.67 and the single indicator panel 0.33; a lone
            // main panel also gets 0.67.
            decimal panelSize = chartJson.ChartPanels.Count switch
            {
                0 => 1,
                1 => panel.IsMainChartPanel == true ? 0.67m : 0.33m,
                2 => panel.IsMainChartPanel == true ? 0.67m : 0.33m,
                3 => panel.IsMainChartPanel == true ? 0.5m : 0.25m,
                _ => panel.IsMainChartPanel == true ? 0.5m : 0.2m,
            };

            // Every panel created in this method was given a Mobile object, so this assignment
            // reaches each one.
            mobilePanel.Size = panelSize;
        }
    }

    /// <summary>
    /// Builds one IndicatorJson for the given panel from the indicator memento. Stored parameter
    /// and line-style names are translated to the JSON names declared in the matching metadata. The
    /// indicator is appended to chartJson.Indicators only after all of its parts are filled, so a
    /// throw partway leaves nothing added.
    /// </summary>
    private static void AddIndicator(ChartJson chartJson, IObjectStorage indicatorMemento, string panelId)
    {
        var typeId = indicatorMemento.GetData("TypeId") as string;
        // SingleOrDefault throws when two metadata entries share the GUID; the caller's catch
        // absorbs that and no indicator is added.
        var indicatorMetadata =
            StaticIndicatorMetadata.Metadatas.SingleOrDefault(m => m.TypeGuid.ToString() == typeId);

        if (indicatorMetadata is null)
            return;

        // Order is fixed at 1 and Visible at true for every migrated indicator. Lines starts
        // empty, so it serializes as an empty dictionary when no line style matches.
        var indicatorJson = new IndicatorJson
        {
            TypeName = indicatorMetadata.Name,
            TypeId = typeId,
            Data = new IndicatorDataJson
            {
                PanelId = panelId,
                IndicatorId = indicatorMemento.GetData("InstanceId") as string,
                Order = 1,
                Visible = true
            },
            Lines = new Dictionary<string, IndicatorLineJson>()
        };

        // Parameters holds a Values dictionary keyed by property name, and each entry stores its
        // setting under Value.
        var settings = indicatorMemento.GetData("Parameters") as IObjectStorage;

        // Parameters stays unset when there are no stored values, instead of becoming an empty
        // dictionary.
        if ((settings?.GetData("Values") as Dictionary<string, IObjectStorage>) is { } parameters &&
            parameters.Any())
        {
            indicatorJson.Parameters = new Dictionary<string, object>();
            foreach (var parameter in parameters)
            {
                // Stored property names are looked up among the metadata's parameters. An entry is
                // skipped when the lookup gives no name that passes HasChars. Two stored keys
                // mapping to the same JSON name make Add throw, which drops the whole indicator.
                var jsonPropertyName = indicatorMetadata.Parameters.SingleOrDefault(p => p.PropertyName == parameter.Key)
                    ?.JsonPropertyName;
                if (!jsonPropertyName.HasChars())
                    continue;
                // The stored Value object goes into the dictionary without any conversion, so its
                // runtime type decides how it serializes.
                indicatorJson.Parameters.Add(jsonPropertyName,
                    parameter.Value.GetData("Value"));
            }
        }

        // Line styles are matched to metadata lines by their Type string, and unmatched styles are
        // skipped. Stroke and width use the same defaults as drawings. No opacity is read, so line
        // colors are fully opaque.
        if (indicatorMemento.GetData("LineStyles") is List<IObjectStorage> existingLineStyles)
        {
            foreach (var lineStyle in existingLineStyles)
            {
                var jsonPropertyName = indicatorMetadata.Lines.SingleOrDefault(p =>
                                           p.Type == lineStyle.GetData("Type") as string)?.JsonPropertyName;
                if (!jsonPropertyName.HasChars())
                    continue;

                // Two line styles resolving to the same JSON name make Add throw, and the caller's
                // catch then drops the indicator.
                indicatorJson.Lines.Add(jsonPropertyName, new IndicatorLineJson
                {
                    Stroke = (StrokeType)GetInt(lineStyle, "LineDash"),
                    Width = GetInt(lineStyle, "LineWidth", 1),
                    Color = GetColor(lineStyle.GetData("Color"))
                });
            }
        }

        chartJson.Indicators.Add(indicatorJson);
    }

    /// <summary>
    /// Builds an Argb from a storage holding Red, Green and Blue entries. A missing or non-storage
    /// color gives opaque white, and each missing channel defaults to 255. Alpha is 255 unless
    /// opacityPercent is given; it is then 255 * percent / 100 with integer division, so 50 gives
    /// 127 and 0 gives 0.
    /// </summary>
    private static Argb GetColor(object? data, int? opacityPercent = null)
    {
        if (data is not IObjectStorage storage)
            return Argb.From(255, 255, 255, 255);

        // The checked casts throw OverflowException for a channel outside 0 to 255, e.g. a stored
        // Red of 300 or -1.
        var r = checked((byte)GetInt(storage, "Red", 255));
        var g = checked((byte)GetInt(storage, "Green", 255));
        var b = checked((byte)GetInt(storage, "Blue", 255));

        byte a = 255;
        // The percent comes straight from storage; 101 gives 257 and -1 gives -2, and both
        // overflow the checked byte cast and throw.
        if (opacityPercent.HasValue)
            a = checked((byte)(255 * opacityPercent.Value / 100));

        return Argb.From(a, r, g, b);
    }

    /// <summary>
    /// Reads two independent points; a field that is missing or of the wrong type leaves that Date
    /// or Price null rather than failing.
    /// </summary>
    private static Drawing2PointsJson Get2Points(IObjectStorage drawing, string date1Name, string price1Name,
        string date2Name, string price2Name)
        => new()
        {
            PointA = GetPoint(drawing, date1Name, price1Name),
            PointB = GetPoint(drawing, date2Name, price2Name)
        };

    /// <summary>
    /// PointA, PointB and PointC follow the argument order, so each caller decides which stored
    /// point becomes A, B or C.
    /// </summary>
    private static Drawing3PointsJson Get3Points(IObjectStorage drawing, string date1Name, string price1Name,
        string date2Name, string price2Name, string date3Name, string price3Name)
        => new()
            { PointA = GetPoint(drawing, date1Name, price1Name), PointB = GetPoint(drawing, date2Name, price2Name), PointC = GetPoint(drawing, date3Name, price3Name) };

    /// <summary>
    /// Date must be stored as a DateTime; any other type, including a date string, gives null.
    /// Price accepts the numeric types GetNullableDecimal handles.
    /// </summary>
    private static DrawingPointJson GetPoint(IObjectStorage drawing, string dateName, string priceName)
        => new() { Date = drawing.GetData(dateName) as DateTime?, Price = GetNullableDecimal(drawing, priceName) };

    /// <summary>
    /// Returns a list in every case, empty when the named entry is missing or not a
    /// List&lt;IObjectStorage&gt;, so drawings with levels never carry a null list.
    /// </summary>
    private static List<DrawingLevelJson> GetLevels(IObjectStorage drawing, string levelsName)
    {
        var levelsMemento = drawing.GetData(levelsName) as List<IObjectStorage>;
        var levels = new List<DrawingLevelJson>();
        if (levelsMemento != null)
        {
            foreach (var level in levelsMemento)
            {
                // Each level keeps its stored Percentage as Value without scaling. Active is true
                // only for a stored boolean true, and stroke and width defaults match drawings.
                // Colors are opaque because no opacity is passed.
                levels.Add(new DrawingLevelJson
                {
                    Active = (level.GetData("IsDisplayed") as bool?) == true,
                    Value = GetNullableDecimal(level, "Percentage"),
                    Stroke = (StrokeType)GetInt(level, "LineDash"),
                    Width = GetInt(level, "LineWidth", 1),
                    Color = GetColor(level.GetData("Color"))
                });
            }
        }

        return levels;
    }

    /// <summary>
    /// Example: a stored long 3 yields 3, while a stored string "3" or a missing entry yields
    /// defaultValue.
    /// </summary>
    private static int GetInt(IObjectStorage objectStorage, string propertyName, int defaultValue = 0)
        => GetNullableInt(objectStorage, propertyName) ?? defaultValue;

    /// <summary>
    /// Only int, long and decimal are recognised; a double or any other type gives null. A long
    /// outside the int range throws from the checked cast. A decimal is truncated toward zero, so
    /// 2.9 becomes 2, and a decimal beyond the int range also throws.
    /// </summary>
    private static int? GetNullableInt(IObjectStorage objectStorage, string propertyName)
        => objectStorage.GetData(propertyName) switch
        {
            int i => i,
            long l => checked((int)l),
            decimal d => (int)d,
            _ => null
        };

    /// <summary>
    /// Unlike GetNullableInt this also accepts double. Casting a double that is NaN, infinite or
    /// beyond the decimal range throws OverflowException, and callers here do not catch it.
    /// </summary>
    private static decimal? GetNullableDecimal(IObjectStorage objectStorage, string propertyName)
        => objectStorage.GetData(propertyName) switch
        {
            int i => (decimal)i,
            long l => (decimal)l,
            decimal d => d,
            double d => (decimal)d,
            _ => null
        };
}
