/*
 * Immutable records with value equality that describe a stored chart's identity and revision, and
 * the time of an upload.
 */
using System;

namespace Mobile.Domain.Chart;

public record ChartMetadata(string Uuid, string Workspace, long Revision, string SymbolName, string Period)
    : IChartMetadata;

public record ChartUploadResult(DateTime UtcLastUpdateTimestamp);
