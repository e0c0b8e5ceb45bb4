/*
 * Resolves a numeric payload type to the class that decodes it, for the file upload and chart
 * ProtoDSPayloadType values. The lookup is a plain switch with no state, so the result depends
 * only on the number passed in.
 */
using System;
using Core.Protobuf.DataStore;

namespace Core.Protobuf.Common
{
    /// <summary>
    /// Maps the data store payload types (files and saved charts, ProtoDSPayloadType) to their message classes.
    /// </summary>
    public class UPMessagesMapModule : IProtobufTypesMapModule
    {
        /// <summary>
        /// Returns null for a number this module does not know, so the next module can be asked.
        /// </summary>
        public Type TryGetProtoTypeFor(uint payloadType)
        {
            // Each enum value is cast to uint so it can be compared with the raw number. Two enum
            // members with the same number would fail to compile as duplicate case labels.
            switch (payloadType)
            {
                // Requests and their responses are listed in pairs, and each is mapped to its own
                // class.
                case (uint)ProtoDSPayloadType.PROTO_DS_FILE_UPLOAD_REQ: return typeof(ProtoDSFileUploadReq);
                case (uint)ProtoDSPayloadType.PROTO_DS_FILE_UPLOAD_RES: return typeof(ProtoDSFileUploadRes);
                case (uint)ProtoDSPayloadType.PROTO_UPS_V1_CHARTLIST_REQ: return typeof(ProtoUPSv1ChartListReq);
                case (uint)ProtoDSPayloadType.PROTO_UPS_V1_CHARTLIST_RES: return typeof(ProtoUPSv1ChartListRes);
                // The tag name and the class name differ here (CHART_BY_UUID versus
                // ChartByUuidList), and the mapping follows the class names as written.
                case (uint)ProtoDSPayloadType.PROTO_UPS_V1_CHART_BY_UUID_REQ: return typeof(ProtoUPSv1ChartByUuidListReq);
                case (uint)ProtoDSPayloadType.PROTO_UPS_V1_CHART_BY_UUID_RES: return typeof(ProtoUPSv1ChartByUuidListRes);
                case (uint)ProtoDSPayloadType.PROTO_UPS_V1_CHART_DATA_UPDATE_REQ: return typeof(ProtoUPSv1ChartDataUpdateReq);
                case (uint)ProtoDSPayloadType.PROTO_UPS_V1_CHART_DATA_UPDATE_RES: return typeof(ProtoUPSv1ChartDataUpdateRes);
                case (uint)ProtoDSPayloadType.PROTO_UPS_V1_CHART_META_UPDATE_REQ: return typeof(ProtoUPSv1ChartMetaUpdateReq);
                case (uint)ProtoDSPayloadType.PROTO_UPS_V1_CHART_META_UPDATE_RES: return typeof(ProtoUPSv1ChartMetaUpdateRes);
                case (uint)ProtoDSPayloadType.PROTO_UPS_V1_CHART_SHARE_REQ: return typeof(ProtoUPSv1ChartShareReq);
                case (uint)ProtoDSPayloadType.PROTO_UPS_V1_CHART_SHARE_RES: return typeof(ProtoUPSv1ChartShareRes);
                case (uint)ProtoDSPayloadType.PROTO_UPS_V1_SHARED_CHART_LIST_REQ: return typeof(ProtoUPSv1SharedChartListReq);
                case (uint)ProtoDSPayloadType.PROTO_UPS_V1_SHARED_CHART_LIST_RES: return typeof(ProtoUPSv1SharedChartListRes);
                // Subscribe maps to ProtoUPSv1ChartSubscribe classes, while unsubscribe maps to
                // ProtoUPSv1SharedChartUnSubscribe classes, following the enum names.
                case (uint)ProtoDSPayloadType.PROTO_UPS_V1_SUBSCRIBE_CHART_REQ: return typeof(ProtoUPSv1ChartSubscribeReq);
                case (uint)ProtoDSPayloadType.PROTO_UPS_V1_SUBSCRIBE_CHART_RES: return typeof(ProtoUPSv1ChartSubscribeRes);
                case (uint)ProtoDSPayloadType.PROTO_UPS_V1_UNSUBSCRIBE_SHARED_CHART_REQ: return typeof(ProtoUPSv1SharedChartUnSubscribeReq);
                case (uint)ProtoDSPayloadType.PROTO_UPS_V1_UNSUBSCRIBE_SHARED_CHART_RES: return typeof(ProtoUPSv1SharedChartUnSubscribeRes);
                case (uint)ProtoDSPayloadType.PROTO_UPS_V1_WORKSPACE_DELETE_REQ: return typeof(ProtoUPSv1WorkspaceDeleteReq);
                case (uint)ProtoDSPayloadType.PROTO_UPS_V1_WORKSPACE_DELETE_RES: return typeof(ProtoUPSv1WorkspaceDeleteRes);
                // Any number not matched above gives null, including tags from other payload enums
                // unless their numbers happen to match one of these.
                default: return null;
            }
        }
    }
}
