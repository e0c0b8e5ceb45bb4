/*
 * Result of a Bbsp target download: Success carries the targets, and Failure carries no data.
 */
using System.Collections.Generic;

namespace Mobile.Domain.Trading.Signals.Bbsp;

public abstract record BbspTargetDownloadResult
{
    public record Success(IReadOnlyCollection<IBbspTargetData> Data) : BbspTargetDownloadResult;

    public record Failure : BbspTargetDownloadResult;
}
