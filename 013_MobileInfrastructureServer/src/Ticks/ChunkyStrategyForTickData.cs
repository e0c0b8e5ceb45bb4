/*
 * Chunked loading strategy for tick data that reads stamps through a StampAccessor and, when the
 * base strategy asks for delta correction, hands the received items to the injected corrector.
 * TickDataDeltaCorrector, exported for that interface, rewrites each item's delta timestamp and
 * tick into running absolute values in place.
 */
using System.Collections.Generic;
using Mobile.Connection.Implementation.Chunks;
using Core.Container;
using Core.Protobuf.Server.Auxiliary;
using Core.Protobuf.Server.Common;
using Mobile.Connection.Chunks;

namespace Mobile.Infrastructure.Server.Ticks
{
    [Export(InstanceKind.InstancePerDependency, typeof(IChunkyStrategy<ProtoTickData>))]
    public class ChunkyStrategyForTickData : ChunkyStrategy<ProtoTickData>
    {
        private readonly ITickDataDeltaCorrector _tickDataDeltaCorrector;

        public ChunkyStrategyForTickData(ITickDataDeltaCorrector tickDataDeltaCorrector)
            : base(new StampAccessor<ProtoTickData>())
        {
            _tickDataDeltaCorrector = tickDataDeltaCorrector;
        }

        protected override void CorrectDataBasedOnDelta(IList<ProtoTickData> protoItems)
        {
            _tickDataDeltaCorrector.Correct(protoItems);            
        }
    }
}
