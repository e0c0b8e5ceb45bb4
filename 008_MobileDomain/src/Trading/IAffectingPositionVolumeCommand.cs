/*
 * Base for trade commands that act on a given position's volume.
 */
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Positions;

namespace Mobile.Domain.Trading;

public interface IAffectingPositionVolumeCommand : ITradeCommand
{
	IPosition Position { get; }
}
