/*
 * Caches chart source data on disk, one file per symbol and period, named from the period's type
 * and value. LoadAsync parses a file on the thread pool and returns null for a missing,
 * other-version or unreadable file. SaveAsync serializes into memory first, then writes the file
 * in one call, and Delete clears the symbol's folder. The period alone decides whether a file
 * holds ticks or bars.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.FileManagement;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.ChartSource;
using Mobile.Domain.TrendBars;

namespace Mobile.Infrastructure.Server.ChartSource.Cache;

/// <summary>
/// One binary file per symbol and period in the symbol's cache folder. Bars are stored as open time
/// (ticks and index), open, high, low, close and volume; T1 ticks as time, bid, ask and the two
/// "real" flags. A file that cannot be read counts as no cache.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IChartSourceFileCacheProvider))]
public sealed class ChartSourceFileCacheProvider : IChartSourceFileCacheProvider
{
    /// <summary>
    /// Written as the first int of every file. A file starting with any other value loads as no
    /// cache, so a layout change with a new number leaves old files unread rather than misread.
    /// </summary>
    private const int FormatVersion = 1;

    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ChartSourceFileCacheProvider));

    private readonly IChartSourceFileCachePathProvider _pathProvider;
    private readonly IFileService _fileService;

    public ChartSourceFileCacheProvider(IChartSourceFileCachePathProvider pathProvider, IFileService fileService)
    {
        _pathProvider = pathProvider;
        _fileService = fileService;
    }

    public Task<IChartSourceData> LoadAsync(string symbolName, ChartFramePeriod framePeriod)
    {
        // Computed before Task.Run, so an unsupported period type throws from LoadAsync itself
        // instead of faulting the task.
        var path = GetFilePath(symbolName, framePeriod);
        return Task.Run(() =>
        {
            try
            {
                if (!_fileService.FileExists(path))
                {
                    return null;
                }

                using var reader = new BinaryReader(new MemoryStream(_fileService.ReadAllBytes(path)));
                if (reader.ReadInt32() != FormatVersion)
                {
                    return null;
                }

                // The period, not the file, picks the reader; the cast gives both branches of the
                // conditional a common type.
                return IsTicks(framePeriod) ? ReadTicks(reader) : (IChartSourceData)ReadBars(reader);
            }
            catch (Exception exception) when (exception is IOException or EndOfStreamException or UnauthorizedAccessException or ArgumentException)
            {
                // Only these exceptions count as no cache. A truncated file gives
                // EndOfStreamException, and stored ticks outside DateTime's range give
                // ArgumentOutOfRangeException, which is an ArgumentException. Any other exception
                // faults the task.
                _logger.Warn(exception, $"Chart cache {path} cannot be read");
                return null;
            }
        });
    }

    public async Task SaveAsync(string symbolName, ChartFramePeriod framePeriod, IChartSourceData data)
    {
        var folder = _pathProvider.GetSymbolFolderPath(symbolName);
        _fileService.CreateDirectoryIfNeeded(folder);

        using var stream = new MemoryStream();
        // The writer is disposed before stream.ToArray; MemoryStream.ToArray still works on a
        // closed stream.
        using (var writer = new BinaryWriter(stream))
        {
            writer.Write(FormatVersion);
            switch (data)
            {
                case TicksSourceData ticks:
                    WriteTicks(writer, ticks);
                    break;
                case TrendBarsSourceData bars:
                    WriteBars(writer, bars);
                    break;
                default:
                    // Any other data type writes nothing, though the folder has already been
                    // created.
                    return;
            }
        }

        try
        {
            // A failed write is logged and swallowed; other exception types propagate to the
            // caller.
            await _fileService.WriteAllBytesSafeAsync(GetFilePath(symbolName, framePeriod), stream.ToArray(), default);
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            _logger.Warn(exception, $"Chart cache of {symbolName} cannot be written");
        }
    }

    public void Delete(string symbolName)
    {
        // Clears the whole symbol folder, so every period's file for that symbol is removed.
        _fileService.TryCleanDirectory(_pathProvider.GetSymbolFolderPath(symbolName));
    }

    private string GetFilePath(string symbolName, ChartFramePeriod framePeriod) =>
        Path.Combine(_pathProvider.GetSymbolFolderPath(symbolName), GetFileName(framePeriod));

    /// <summary>
    /// Standard and Heikin-Ashi periods get different prefixes, so the same Value never shares a
    /// file between them.
    /// </summary>
    private static string GetFileName(ChartFramePeriod framePeriod) => framePeriod switch
    {
        StandardTimeFramePeriod standard => $"time_{standard.Value}",
        HeikinAshiTimeFramePeriod heikinAshi => $"heikinashi_{heikinAshi.Value}",
        TickFramePeriod tick => $"tick_{tick.Value}",
        RenkoFramePeriod renko => $"renko_{renko.Value}",
        RangeFramePeriod range => $"range_{range.Value}",
        _ => throw new ArgumentOutOfRangeException(nameof(framePeriod))
    };

    /// <summary>
    /// Only the T1 tick period stores raw ticks; every other tick period is stored as bars.
    /// </summary>
    private static bool IsTicks(ChartFramePeriod framePeriod) =>
        framePeriod is TickFramePeriod { Value: Mobile.Domain.TickCharts.TickBarVolume.TickT1 };

    private static void WriteBars(BinaryWriter writer, TrendBarsSourceData bars)
    {
        writer.Write(bars.Count);
        for (var i = 0; i < bars.Count; i++)
        {
            writer.Write(bars.OpenTime[i].DateTime.Ticks);
            writer.Write(bars.OpenTime[i].Offset);
            writer.Write(bars.Open[i]);
            writer.Write(bars.High[i]);
            writer.Write(bars.Low[i]);
            writer.Write(bars.Close[i]);
            writer.Write(bars.Volume[i]);
        }
    }

    private static TrendBarsSourceData ReadBars(BinaryReader reader)
    {
        var count = reader.ReadInt32();
        var data = new TrendBarsSourceData(count);
        for (var i = 0; i < count; i++)
        {
            // The DateTime kind is not stored, so every loaded open time comes back marked as UTC.
            // The second value is read back with ReadInt32, so it must stay written as a 4-byte
            // int.
            var openTime = new DateTimeKey(new DateTime(reader.ReadInt64(), DateTimeKind.Utc), reader.ReadInt32());
            // C# evaluates arguments left to right, so the five doubles are read in the written
            // order: open, high, low, close, volume.
            data.Add(openTime, reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble());
        }

        return data;
    }

    private static void WriteTicks(BinaryWriter writer, TicksSourceData ticks)
    {
        writer.Write(ticks.Count);
        for (var i = 0; i < ticks.Count; i++)
        {
            // Only the tick count of the time is written, with no second value as bars have.
            writer.Write(ticks.OpenTime[i].DateTime.Ticks);
            writer.Write(ticks.Bid[i]);
            writer.Write(ticks.Ask[i]);
            writer.Write(ticks.IsRealBid[i]);
            writer.Write(ticks.IsRealAsk[i]);
        }
    }

    private static TicksSourceData ReadTicks(BinaryReader reader)
    {
        var count = reader.ReadInt32();
        var data = new TicksSourceData(count);
        for (var i = 0; i < count; i++)
        {
            data.Add(new DateTime(reader.ReadInt64(), DateTimeKind.Utc), reader.ReadDouble(), reader.ReadDouble(),
                reader.ReadBoolean(), reader.ReadBoolean());
        }

        return data;
    }
}
