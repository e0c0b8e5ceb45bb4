/*
 * Supplies partner deals in chunks, exported as a single shared instance. The base class runs the
 * chunked list requests through the requester and cancellation token sources. This subclass only
 * converts each received proto deal to a domain PartnerDeal through the translator.
 */
using Core.Container;
using Core.Protobuf.Server.Common;
using Mobile.Connection.Chunks;
using Mobile.Connection.Requesters;
using Mobile.Domain.Partner;
using Mobile.Domain.Promises;

namespace Mobile.Infrastructure.Server.Partners.History
{
    [Export(typeof(IChunkyItemsSourceSource<PartnerDeal>), SingleInstance.Instance)]
    public class PartnerDealSource : ChunkyItemsSourceBase<PartnerDeal, ProtoIntroducingBrokerDeal, ProtoIntroducingBrokerDealListReq, ProtoIntroducingBrokerDealListRes>
    {
        private readonly IPartnerDealTranslator _translator;

        public PartnerDealSource(IChunkyRequester<ProtoIntroducingBrokerDeal, ProtoIntroducingBrokerDealListReq, ProtoIntroducingBrokerDealListRes> chunkRequester,
            IPartnerDealTranslator translator,
            ICancellationTokenSourceFactory cancellationTokenSourceFactory
        ) : base(chunkRequester, cancellationTokenSourceFactory)
        {
            _translator = translator;
        }

        /// <summary>
        /// Called per received item; any failure in the translator propagates from here.
        /// </summary>
        protected override PartnerDeal TranslateToDomain(ProtoIntroducingBrokerDeal protoObject)
        {
            return _translator.ToDomain(protoObject);
        }
    }
}
