/*
 * Closes positions from an array of parameters, either with no result or through an IPromise that
 * yields a PromiseResult.
 */
using Mobile.Domain.Promises;
using Mobile.Domain.Trading.Parameters;

namespace Mobile.Domain.Trading.TradingQueue
{
    public interface IClosePositionsService
    {
        void ClosePositions(ClosePositionParameter[] closePositionParameters);
        IPromise<PromiseResult> ClosePositionsAsync(ClosePositionParameter[] parameters);
    }
}
