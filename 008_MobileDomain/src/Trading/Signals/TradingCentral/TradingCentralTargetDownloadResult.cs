/*
 * A download either succeeds with a collection of target snapshots or fails without carrying any
 * data.
 */
using System.Collections.Generic;

namespace Mobile.Domain.Trading.Signals.TradingCentral;

public abstract record TradingCentralTargetDownloadResult
{
    public record Success(IReadOnlyCollection<ITradingCentralTargetData> Data) : TradingCentralTargetDownloadResult;

    public record Failure : TradingCentralTargetDownloadResult;
}
