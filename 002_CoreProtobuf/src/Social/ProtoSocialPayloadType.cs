/*
 * Assigns fixed integer codes to the payloads of the social protocol, naming each as a request
 * (_REQ), its response (_RES) or a standalone event (_EVENT) that has no paired code. Each
 * response code is its request code plus one, so a reply can be matched to its request by value.
 * Because the enum is a protobuf contract, these numbers are what travels on the wire.
 */
using ProtoBuf;
using System;

namespace Core.Protobuf.Social
{
    /// <summary>
    /// protobuf-net writes enum members by their integer value, so renumbering or reusing a value
    /// breaks compatibility with peers built against the old numbers, while renaming a member does
    /// not.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public enum ProtoSocialPayloadType
    {
        /// <summary>
        /// Pairing rule, for example 9001 request and 9002 response; a new pair should keep the
        /// response at request plus one.
        /// </summary>
        PROTO_SL_PROFILE_REQ = 9001,
        PROTO_SL_PROFILE_RES = 9002,
        PROTO_SL_LIGHT_PROFILE_SEARCH_REQ = 9003,
        PROTO_SL_LIGHT_PROFILE_SEARCH_RES = 9004,
        PROTO_SL_PROFILE_SUBSCRIBE_REQ = 9005,
        PROTO_SL_PROFILE_SUBSCRIBE_RES = 9006,
        PROTO_SL_PROFILE_UNSUBSCRIBE_REQ = 9007,
        PROTO_SL_PROFILE_UNSUBSCRIBE_RES = 9008,
        /// <summary>
        /// Events stand alone with no matching response, so nothing should wait for a reply with
        /// the next code (9010 is a request, not a reply).
        /// </summary>
        PROTO_SL_PROFILE_HAS_CHANGES_EVENT = 9009,
        PROTO_SL_CRUD_ALGO_REQ = 9010,
        PROTO_SL_CRUD_ALGO_RES = 9011,
        PROTO_SL_ALGO_HAS_CHANGES_EVENT = 9012,
        PROTO_SL_ALGO_SEARCH_REQ = 9013,
        PROTO_SL_ALGO_SEARCH_RES = 9014,
        PROTO_SL_CREATE_ALGO_INSTANCE_REQ = 9015,
        PROTO_SL_CREATE_ALGO_INSTANCE_RES = 9016,
        PROTO_SL_MODIFY_ALGO_INSTANCE_PARAMETERS_REQ = 9017,
        PROTO_SL_MODIFY_ALGO_INSTANCE_PARAMETERS_RES = 9018,
        PROTO_SL_ALGO_INSTANCE_LIST_REQ = 9019,
        PROTO_SL_ALGO_INSTANCE_LIST_RES = 9020,
        /// <summary>
        /// Values skip from 9020 to 9026, so code must not treat the enum as a dense range or
        /// compute codes by offset from the first member.
        /// </summary>
        PROTO_SL_ALGO_DATA_REQ = 9026,
        PROTO_SL_ALGO_DATA_RES = 9027,
        PROTO_SL_START_BOT_INSTANCE_REQ = 9028,
        PROTO_SL_START_BOT_INSTANCE_RES = 9029,
        PROTO_SL_INSTANCE_LAUNCH_PARAMS_REQ = 9030,
        PROTO_SL_INSTANCE_LAUNCH_PARAMS_RES = 9031,
        PROTO_SL_STOP_BOT_INSTANCE_REQ = 9041,
        PROTO_SL_STOP_BOT_INSTANCE_RES = 9042,
        PROTO_SL_INSTANCE_STATUS_EVENT = 9045,
        PROTO_SL_INSTANCE_HEARTBEAT_EVENT = 9046,
        PROTO_SL_GET_RECOMMENDED_BROKER_LINK_REQ = 9047,
        PROTO_SL_GET_RECOMMENDED_BROKER_LINK_RES = 9048,
        PROTO_SL_DELETE_INSTANCE_REQ = 9049,
        PROTO_SL_DELETE_INSTANCE_RES = 9050,
        PROTO_SL_ALGO_PURCHASES_REQ = 9051,
        PROTO_SL_ALGO_PURCHASES_RES = 9052,
        PROTO_SL_INSTANCE_LOG_REQ = 9053,
        PROTO_SL_INSTANCE_LOG_RES = 9054,
        PROTO_SL_ALGO_ACCESS_CHANGE_EVENT = 9057,
        PROTO_SL_NEW_INVITED_TRADER_EVENT = 9060,
        PROTO_SL_PARTNER_EVENT = 9061,
        PROTO_SL_ATTRIBUTE_REQ = 9062,
        PROTO_SL_ATTRIBUTE_RES = 9063,
        PROTO_SL_GET_MY_PARTNER_REQ = 9064,
        PROTO_SL_GET_MY_PARTNER_RES = 9065,
        PROTO_SL_ALGO_ROI_REQ = 9066,
        PROTO_SL_ALGO_ROI_RES = 9067,
        /// <summary>
        /// Obsolete only raises compiler warnings where the member is referenced; 9077 and 9078
        /// remain valid values and can still be received and parsed.
        /// </summary>
        [global::System.Obsolete]
        PROTO_SL_CTID_TRADER_ACCOUNT_LIST_FOR_ALGO_REQ = 9077,
        [global::System.Obsolete]
        PROTO_SL_CTID_TRADER_ACCOUNT_LIST_FOR_ALGO_RES = 9078,
        PROTO_SL_ALGO_FILE_INFO_UPDATE_REQ = 9080,
        PROTO_SL_ALGO_FILE_INFO_UPDATE_RES = 9081,
        PROTO_SL_GET_MY_INVITED_TRADERS_REQ = 9082,
        PROTO_SL_GET_MY_INVITED_TRADERS_RES = 9083,
        PROTO_SL_ALGO_KEY_REQ = 9084,
        PROTO_SL_ALGO_KEY_RES = 9085,
        PROTO_SL_SYMBOL_INFO_REQ = 9099,
        PROTO_SL_SYMBOL_INFO_RES = 9100,
        PROTO_SL_PACK_ALGO_FILE_REQ = 9101,
        PROTO_SL_PACK_ALGO_FILE_RES = 9102,
        PROTO_SL_ALGO_INSTANCE_UPDATED_EVENT = 9103,
        PROTO_SL_GET_BROKER_REFERRAL_LINK_REQ = 9104,
        PROTO_SL_GET_BROKER_REFERRAL_LINK_RES = 9105,
        PROTO_SL_CLOUD_LIMITS_REQ = 9106,
        PROTO_SL_CLOUD_LIMITS_RES = 9107,
        PROTO_SL_ACCOUNT_LIST_FOR_ALGO_REQ = 9108,
        PROTO_SL_ACCOUNT_LIST_FOR_ALGO_RES = 9109,
        PROTO_SL_V1_ALGO_CREATE_REQ = 9117,
        PROTO_SL_V1_ALGO_CREATE_RES = 9118,
        PROTO_SL_V1_ALGO_SAMPLE_CREATE_REQ = 9119,
        PROTO_SL_V1_ALGO_SAMPLE_CREATE_RES = 9120,
        PROTO_SL_V1_ACCESS_UPDATE_REQ = 9121,
        PROTO_SL_V1_ACCESS_UPDATE_RES = 9122,
        /// <summary>
        /// This member and 86 lack the SL_ prefix used elsewhere, yet they continue the same
        /// numbering and pairing as their neighbours.
        /// </summary>
        PROTO_V1_PROFILE_REQ = 9123,
        PROTO_V1_PROFILE_RES = 9124,
        PROTO_V1_ALGO_FILE_UPDATE_REQ = 9125,
        PROTO_V1_ALGO_FILE_UPDATE_RES = 9126,
        PROTO_SL_V1_ALGO_VERSION_SAVE_REQ = 9127,
        PROTO_SL_V1_ALGO_VERSION_SAVE_RES = 9128,
        PROTO_SL_V1_ACCESS_REVOKE_REQ = 9129,
        PROTO_SL_V1_ACCESS_REVOKE_RES = 9130,
        PROTO_SL_V1_WEB_PLUGIN_CREATE_REQ = 9131,
        PROTO_SL_V1_WEB_PLUGIN_CREATE_RES = 9132,
        PROTO_SL_V1_WEB_PLUGIN_UPDATE_REQ = 9133,
        PROTO_SL_V1_WEB_PLUGIN_UPDATE_RES = 9134,
        PROTO_SL_V1_ALGO_DELETE_REQ = 9135,
        /// <summary>
        /// 9136 is the highest code; new members need values not already used above.
        /// </summary>
        PROTO_SL_V1_ALGO_DELETE_RES = 9136,
    }

}
