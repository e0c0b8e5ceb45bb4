/*
 * Resolves a raw social payload number to the message class that its body should be deserialized
 * as. Each case casts a ProtoSocialPayloadType member to uint so it compares directly with the
 * incoming number, and pairs it with exactly one class. Requests and responses appear as pairs and
 * events stand alone. Numbers not listed reach the default branch.
 */
using System;

namespace Core.Protobuf.Social
{
    /// <summary>
    /// Maps the social service payload types (ProtoSocialPayloadType) to their message classes.
    /// </summary>
    public class SocialMessagesMapModule : IProtobufTypesMapModule
    {
        /// <summary>
        /// Returns null for a number this module does not know, so the next module can be asked.
        /// </summary>
        public Type TryGetProtoTypeFor(uint payloadType)
        {
            // The mapping goes by number, not by name: for example PROTO_SL_ALGO_PURCHASES_REQ
            // resolves to ProtoSLAlgoAccessListReq, so searching for the class name will not turn
            // up the payload name.
            switch (payloadType)
            {
                case (uint)ProtoSocialPayloadType.PROTO_SL_PROFILE_REQ: return typeof(ProtoSLProfileReq);
                case (uint)ProtoSocialPayloadType.PROTO_SL_PROFILE_RES: return typeof(ProtoSLProfileRes);
                case (uint)ProtoSocialPayloadType.PROTO_SL_LIGHT_PROFILE_SEARCH_REQ: return typeof(ProtoSLLightProfileSearchReq);
                case (uint)ProtoSocialPayloadType.PROTO_SL_LIGHT_PROFILE_SEARCH_RES: return typeof(ProtoSLLightProfileSearchRes);
                case (uint)ProtoSocialPayloadType.PROTO_SL_PROFILE_SUBSCRIBE_REQ: return typeof(ProtoSLProfileSubscribeReq);
                case (uint)ProtoSocialPayloadType.PROTO_SL_PROFILE_SUBSCRIBE_RES: return typeof(ProtoSLProfileSubscribeRes);
                // The class names spell UnSubscribe with a capital S, while the payload names
                // write UNSUBSCRIBE as one word.
                case (uint)ProtoSocialPayloadType.PROTO_SL_PROFILE_UNSUBSCRIBE_REQ: return typeof(ProtoSLProfileUnSubscribeReq);
                case (uint)ProtoSocialPayloadType.PROTO_SL_PROFILE_UNSUBSCRIBE_RES: return typeof(ProtoSLProfileUnSubscribeRes);
                // Event payloads map to a single class each, with no Req/Res pair beside them.
                case (uint)ProtoSocialPayloadType.PROTO_SL_PROFILE_HAS_CHANGES_EVENT: return typeof(ProtoSLProfileHasChangesEvent);
                case (uint)ProtoSocialPayloadType.PROTO_SL_ALGO_PURCHASES_REQ: return typeof(ProtoSLAlgoAccessListReq);
                case (uint)ProtoSocialPayloadType.PROTO_SL_ALGO_PURCHASES_RES: return typeof(ProtoSLAlgoAccessListRes);
                case (uint)ProtoSocialPayloadType.PROTO_SL_ALGO_ACCESS_CHANGE_EVENT: return typeof(ProtoSLAlgoAccessChangeEvent);
                case (uint)ProtoSocialPayloadType.PROTO_SL_NEW_INVITED_TRADER_EVENT: return typeof(ProtoSLNewInvitedTraderEvent);
                case (uint)ProtoSocialPayloadType.PROTO_SL_ATTRIBUTE_REQ: return typeof(ProtoSLAttributeReq);
                case (uint)ProtoSocialPayloadType.PROTO_SL_ATTRIBUTE_RES: return typeof(ProtoSLAttributeRes);
                case (uint)ProtoSocialPayloadType.PROTO_SL_GET_MY_PARTNER_REQ: return typeof(ProtoSLGetMyPartnerReq);
                case (uint)ProtoSocialPayloadType.PROTO_SL_GET_MY_PARTNER_RES: return typeof(ProtoSLGetMyPartnerRes);
                case (uint)ProtoSocialPayloadType.PROTO_SL_GET_MY_INVITED_TRADERS_REQ: return typeof(ProtoSLGetMyInvitedTradersReq);
                case (uint)ProtoSocialPayloadType.PROTO_SL_GET_MY_INVITED_TRADERS_RES: return typeof(ProtoSLGetMyInvitedTradersRes);
                // The two V1 payload names drop the SL prefix but still resolve to the
                // ProtoSLv1-prefixed classes.
                case (uint)ProtoSocialPayloadType.PROTO_V1_PROFILE_REQ: return typeof(ProtoSLv1ProfileReq);
                case (uint)ProtoSocialPayloadType.PROTO_V1_PROFILE_RES: return typeof(ProtoSLv1ProfileRes);
                case (uint)ProtoSocialPayloadType.PROTO_SL_ALGO_KEY_REQ: return typeof(ProtoSLAlgoKeyReq);
                case (uint)ProtoSocialPayloadType.PROTO_SL_ALGO_KEY_RES: return typeof(ProtoSLAlgoKeyRes);
                case (uint)ProtoSocialPayloadType.PROTO_SL_CRUD_ALGO_REQ: return typeof(ProtoSLCrudAlgoReq);
                case (uint)ProtoSocialPayloadType.PROTO_SL_CRUD_ALGO_RES: return typeof(ProtoSLCrudAlgoRes);
                case (uint)ProtoSocialPayloadType.PROTO_SL_ALGO_HAS_CHANGES_EVENT: return typeof(ProtoSLAlgoHasChangesEvent);
                case (uint)ProtoSocialPayloadType.PROTO_SL_ALGO_SEARCH_REQ: return typeof(ProtoSLAlgoSearchReq);
                case (uint)ProtoSocialPayloadType.PROTO_SL_ALGO_SEARCH_RES: return typeof(ProtoSLAlgoSearchRes);
                // A payload enum member added without a case here resolves to null just like an
                // unknown number, so each new message needs its own line in this switch.
                default: return null;
            }
        }
    }
}
