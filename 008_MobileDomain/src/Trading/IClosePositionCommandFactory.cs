/*
 * Builds a close-position command from partial-close parameters.
 */
using Mobile.Domain.Trading.Parameters;

namespace Mobile.Domain.Trading;

public interface IClosePositionCommandFactory
{
    IClosePositionCommand Create(PartialClosePositionParameter parameter);
}
