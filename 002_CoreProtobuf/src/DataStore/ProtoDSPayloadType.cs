using ProtoBuf;

namespace Core.Protobuf.DataStore
{
    /// <summary>
    /// Payload types of the data store (files and saved charts). They take the free range from
    /// 7000, which no other payload enum uses; a request n is answered by n + 1.
    /// </summary>
    [ProtoContract()]
    public enum ProtoDSPayloadType
    {
        PROTO_DS_FILE_UPLOAD_REQ = 7000,
        PROTO_DS_FILE_UPLOAD_RES = 7001,
        PROTO_UPS_V1_CHARTLIST_REQ = 7002,
        PROTO_UPS_V1_CHARTLIST_RES = 7003,
        PROTO_UPS_V1_CHART_BY_UUID_REQ = 7004,
        PROTO_UPS_V1_CHART_BY_UUID_RES = 7005,
        PROTO_UPS_V1_CHART_DATA_UPDATE_REQ = 7006,
        PROTO_UPS_V1_CHART_DATA_UPDATE_RES = 7007,
        PROTO_UPS_V1_CHART_META_UPDATE_REQ = 7008,
        PROTO_UPS_V1_CHART_META_UPDATE_RES = 7009,
        PROTO_UPS_V1_CHART_SHARE_REQ = 7010,
        PROTO_UPS_V1_CHART_SHARE_RES = 7011,
        PROTO_UPS_V1_SHARED_CHART_LIST_REQ = 7012,
        PROTO_UPS_V1_SHARED_CHART_LIST_RES = 7013,
        PROTO_UPS_V1_SUBSCRIBE_CHART_REQ = 7014,
        PROTO_UPS_V1_SUBSCRIBE_CHART_RES = 7015,
        PROTO_UPS_V1_UNSUBSCRIBE_SHARED_CHART_REQ = 7016,
        PROTO_UPS_V1_UNSUBSCRIBE_SHARED_CHART_RES = 7017,
        PROTO_UPS_V1_WORKSPACE_DELETE_REQ = 7018,
        PROTO_UPS_V1_WORKSPACE_DELETE_RES = 7019,
    }
}
