using Core.Container;
using Core.Protobuf.Server.Common;
using Mobile.Connection.Chunks;
using Mobile.Connection.Requesters;
using Mobile.Domain.Partner;
using Mobile.Domain.Promises;

namespace Mobile.Infrastructure.Server.Partners.IntroducedTraders
{
	/// <summary>
	/// Each dependent gets its own instance, and so its own cancellation token source. Disposing
	/// one consumer does not cancel another consumer's requests.
	/// </summary>
	[Export(InstanceKind.InstancePerDependency, typeof(IChunkyItemsSourceSource<IntroducedTrader>))]
	public class IntroducedTradersItemSource : ChunkyItemsSourceBase<IntroducedTrader,
																	 ProtoIntroducedTrader,
																	 ProtoIntroducedTraderListReq,
																	 ProtoIntroducedTraderListRes>
	{
		private readonly IIntroducedTraderTranslator _translator;

		public IntroducedTradersItemSource(IChunkyRequester<ProtoIntroducedTrader, ProtoIntroducedTraderListReq, ProtoIntroducedTraderListRes> chunkRequester,
										   IIntroducedTraderTranslator translator,
										   ICancellationTokenSourceFactory cancellationTokenSourceFactory)
				: base(chunkRequester, cancellationTokenSourceFactory)
		{
			_translator = translator;
		}

		protected override IntroducedTrader TranslateToDomain(ProtoIntroducedTrader protoObject)
		{
			return _translator.ToDomain(protoObject);
		}
	}
}
