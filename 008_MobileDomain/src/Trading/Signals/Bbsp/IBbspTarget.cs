/*
 * A target for one symbol alias that carries the Updated event from ITarget and takes new data
 * through Update.
 */
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Trading.Signals.Bbsp
{
	public interface IBbspTarget : ITarget
    {
        string SymbolAlias { get; }
        IBbspTargetData Data { get; }
        void Update(IBbspTargetData newData);
    }
}
