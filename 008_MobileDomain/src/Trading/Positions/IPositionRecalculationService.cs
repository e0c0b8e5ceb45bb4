/*
 * Raises PositionsRecalculated with a sequence, so a handler receives a batch rather than one
 * position per call.
 */
using System.Collections.Generic;

namespace Mobile.Domain.Trading.Positions
{
    public interface IPositionRecalculationService
    {
        event System.Action<IEnumerable<IPosition>> PositionsRecalculated;
    }
}
