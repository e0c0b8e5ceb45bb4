using System;

namespace Core.Protobuf.Server.Common
{
    /// <summary>
    /// Maps the trading server payload types (ProtoCSPayloadType) to their message classes: every class of
    /// this namespace whose PayloadType defaults to a ProtoCSPayloadType member is listed under that number.
    /// </summary>
    public class CSMessagesMapModule : IProtobufTypesMapModule
    {
        /// <summary>
        /// Returns null for a number this module does not know, so the next module can be asked.
        /// </summary>
        public Type TryGetProtoTypeFor(uint payloadType)
        {
            switch (payloadType)
            {
                case (uint)ProtoCSPayloadType.PROTO_SPOT_EVENT: return typeof(ProtoSpotEvent);
                case (uint)ProtoCSPayloadType.PROTO_DEPTH_EVENT: return typeof(ProtoDepthEvent);
                case (uint)ProtoCSPayloadType.PROTO_TRAILING_SL_CHANGED_EVENT: return typeof(ProtoTrailingSLChangedEvent);
                case (uint)ProtoCSPayloadType.PROTO_GET_AUTH_TOKEN_REQ: return typeof(ProtoGetAuthTokenReq);
                case (uint)ProtoCSPayloadType.PROTO_PNL_CHANGED_EVENT: return typeof(ProtoPnLChangedEvent);
                case (uint)ProtoCSPayloadType.PROTO_READY_ACCOUNT_RES: return typeof(ProtoReadyAccountRes);
                case (uint)ProtoCSPayloadType.PROTO_READY_GROUP_RES: return typeof(ProtoReadyGroupRes);
                case (uint)ProtoCSPayloadType.PROTO_READY_TRADES_LIST_RES: return typeof(ProtoReadyTradesListRes);
                case (uint)ProtoCSPayloadType.PROTO_ORDER_ERROR_EVENT: return typeof(ProtoOrderErrorEvent);
                case (uint)ProtoCSPayloadType.PROTO_NEW_ORDER_REQ: return typeof(ProtoNewOrderReq);
                case (uint)ProtoCSPayloadType.PROTO_CANCEL_ORDER_REQ: return typeof(ProtoCancelOrderReq);
                case (uint)ProtoCSPayloadType.PROTO_AMEND_ORDER_REQ: return typeof(ProtoAmendOrderReq);
                case (uint)ProtoCSPayloadType.PROTO_CLOSE_POSITION_REQ: return typeof(ProtoClosePositionReq);
                case (uint)ProtoCSPayloadType.PROTO_AMEND_POSITION_STOPLOSS_TAKE_REQ: return typeof(ProtoAmendPositionStopLossLanmeTorReq);
                case (uint)ProtoCSPayloadType.PROTO_VERSION_REQ: return typeof(ProtoVersionReq);
                case (uint)ProtoCSPayloadType.PROTO_VERSION_RES: return typeof(ProtoVersionRes);
                case (uint)ProtoCSPayloadType.PROTO_NEW_MINUTE_EVENT: return typeof(ProtoNewMinuteEvent);
                case (uint)ProtoCSPayloadType.PROTO_GET_TICKDATA_REQ: return typeof(ProtoGetTickDataReq);
                case (uint)ProtoCSPayloadType.PROTO_GET_TICKDATA_RES: return typeof(ProtoGetTickDataRes);
                case (uint)ProtoCSPayloadType.PROTO_PROXY_PING_REQ: return typeof(ProtoProxyPingReq);
                case (uint)ProtoCSPayloadType.PROTO_PROXY_PING_RES: return typeof(ProtoProxyPingRes);
                case (uint)ProtoCSPayloadType.PROTO_SYMBOL_BY_ID_REQ: return typeof(ProtoSymbolByIdReq);
                case (uint)ProtoCSPayloadType.PROTO_SYMBOL_BY_ID_RES: return typeof(ProtoSymbolByIdRes);
                case (uint)ProtoCSPayloadType.PROTO_GET_TICKBARS_REQ: return typeof(ProtoGetTickbarsReq);
                case (uint)ProtoCSPayloadType.PROTO_CURRENT_TICKBAR_REQ: return typeof(ProtoCurrentTickbarReq);
                case (uint)ProtoCSPayloadType.PROTO_CALCULATE_EXPECTED_MARGIN_REQ: return typeof(ProtoCalculateExpectedMarginReq);
                case (uint)ProtoCSPayloadType.PROTO_CALCULATE_EXPECTED_MARGIN_RES: return typeof(ProtoCalculateExpectedMarginRes);
                case (uint)ProtoCSPayloadType.PROTO_READY_ACCOUNT_REQ: return typeof(ProtoReadyAccountReq);
                case (uint)ProtoCSPayloadType.PROTO_READY_GROUP_REQ: return typeof(ProtoReadyGroupReq);
                case (uint)ProtoCSPayloadType.PROTO_READY_TRADES_LIST_REQ: return typeof(ProtoReadyTradesListReq);
                case (uint)ProtoCSPayloadType.PROTO_GET_ACCOUNT_EQUITY_REQ: return typeof(ProtoGetAccountEquityReq);
                case (uint)ProtoCSPayloadType.PROTO_GET_ACCOUNT_EQUITY_RES: return typeof(ProtoGetAccountEquityRes);
                case (uint)ProtoCSPayloadType.PROTO_SYMBOL_HAS_CHANGES_EVENT: return typeof(ProtoSymbolHasChangesEvent);
                case (uint)ProtoCSPayloadType.PROTO_GET_RENKO_REQ: return typeof(ProtoGetRenkoReq);
                case (uint)ProtoCSPayloadType.PROTO_GET_RENKO_RES: return typeof(ProtoGetRenkoRes);
                case (uint)ProtoCSPayloadType.PROTO_CHANGE_BASIC_ACCOUNT_ATTRIBUTES_REQ: return typeof(ProtoChangeBasicAccountAttributesReq);
                case (uint)ProtoCSPayloadType.PROTO_CHANGE_BASIC_ACCOUNT_ATTRIBUTES_RES: return typeof(ProtoChangeBasicAccountAttributesRes);
                case (uint)ProtoCSPayloadType.PROTO_WITHDRAW_REQ: return typeof(ProtoWithdrawReq);
                case (uint)ProtoCSPayloadType.PROTO_WITHDRAW_RES: return typeof(ProtoWithdrawRes);
                case (uint)ProtoCSPayloadType.PROTO_CANCEL_WITHDRAW_REQ: return typeof(ProtoCancelWithdrawReq);
                case (uint)ProtoCSPayloadType.PROTO_CANCEL_WITHDRAW_RES: return typeof(ProtoCancelWithdrawRes);
                case (uint)ProtoCSPayloadType.PROTO_CALCULATE_TRADE_STATISTICS_REQ: return typeof(ProtoCalculateTradeStatisticsReq);
                case (uint)ProtoCSPayloadType.PROTO_CALCULATE_TRADE_STATISTICS_RES: return typeof(ProtoCalculateTradeStatisticsRes);
                case (uint)ProtoCSPayloadType.PROTO_GET_INITIAL_BALANCE_REQ: return typeof(ProtoGetInitialBalanceReq);
                case (uint)ProtoCSPayloadType.PROTO_GET_INITIAL_BALANCE_RES: return typeof(ProtoGetInitialBalanceRes);
                case (uint)ProtoCSPayloadType.PROTO_MANAGER_GET_INITIAL_BALANCE_REQ: return typeof(ProtoManagerGetInitialBalanceReq);
                case (uint)ProtoCSPayloadType.PROTO_MANAGER_GET_INITIAL_BALANCE_RES: return typeof(ProtoManagerGetInitialBalanceRes);
                case (uint)ProtoCSPayloadType.PROTO_SUBSCRIBE_PNL_CHANGE_REQ: return typeof(ProtoSubscribePnLChangeReq);
                case (uint)ProtoCSPayloadType.PROTO_SUBSCRIBE_PNL_CHANGE_RES: return typeof(ProtoSubscribePnLChangeRes);
                case (uint)ProtoCSPayloadType.PROTO_UNSUBSCRIBE_PNL_CHANGE_REQ: return typeof(ProtoUnsubscribePnLChangeReq);
                case (uint)ProtoCSPayloadType.PROTO_UNSUBSCRIBE_PNL_CHANGE_RES: return typeof(ProtoUnsubscribePnLChangeRes);
                case (uint)ProtoCSPayloadType.PROTO_MANAGER_UNREALIZED_PNL_REQ: return typeof(ProtoManagerUnrealizedPnLReq);
                case (uint)ProtoCSPayloadType.PROTO_MANAGER_UNREALIZED_PNL_RES: return typeof(ProtoManagerUnrealizedPnLRes);
                case (uint)ProtoCSPayloadType.PROTO_EXECUTION_EVENT: return typeof(ProtoExecutionEvent);
                case (uint)ProtoCSPayloadType.PROTO_CREATE_TEMPORARY_TRADER_PASSWORD_RES: return typeof(ProtoCreateTemporaryTraderPasswordRes);
                case (uint)ProtoCSPayloadType.PROTO_ORDER_DETAILS_REQ: return typeof(ProtoOrderDetailsReq);
                case (uint)ProtoCSPayloadType.PROTO_ORDER_DETAILS_RES: return typeof(ProtoOrderDetailsRes);
                case (uint)ProtoCSPayloadType.PROTO_CHANGE_SEND_OWN_STATEMENT_REQ: return typeof(ProtoChangeSendOwnStatementReq);
                case (uint)ProtoCSPayloadType.PROTO_CHANGE_SEND_OWN_STATEMENT_RES: return typeof(ProtoChangeSendOwnStatementRes);
                case (uint)ProtoCSPayloadType.PROTO_RECALCULATE_ACCOUNT_MARGIN_REQ: return typeof(ProtoRecalculateAccountMarginReq);
                case (uint)ProtoCSPayloadType.PROTO_RECALCULATE_ACCOUNT_MARGIN_RES: return typeof(ProtoRecalculateAccountMarginRes);
                case (uint)ProtoCSPayloadType.PROTO_RECALCULATE_SYMBOL_MARGIN_REQ: return typeof(ProtoRecalculateSymbolMarginReq);
                case (uint)ProtoCSPayloadType.PROTO_RECALCULATE_SYMBOL_MARGIN_RES: return typeof(ProtoRecalculateSymbolMarginRes);
                case (uint)ProtoCSPayloadType.PROTO_LINK_OCO_ORDERS_REQ: return typeof(ProtoLinkOCOOrdersReq);
                case (uint)ProtoCSPayloadType.PROTO_UNLINK_OCO_ORDERS_REQ: return typeof(ProtoUnLinkOCOOrdersReq);
                case (uint)ProtoCSPayloadType.PROTO_RECALCULATE_DYNAMIC_LEVERAGE_REQ: return typeof(ProtoRecalculateDynamicLeverageMarginReq);
                case (uint)ProtoCSPayloadType.PROTO_RECALCULATE_DYNAMIC_LEVERAGE_RES: return typeof(ProtoRecalculateDynamicLeverageMarginRes);
                case (uint)ProtoCSPayloadType.PROTO_TRADER_LIST_REQ: return typeof(ProtoTraderListReq);
                case (uint)ProtoCSPayloadType.PROTO_TRADER_LIST_RES: return typeof(ProtoTraderListRes);
                case (uint)ProtoCSPayloadType.PROTO_CS_V1_SYMBOL_LIST_REQ: return typeof(ProtoCSv1ManagerSymbolListReq);
                case (uint)ProtoCSPayloadType.PROTO_CS_V1_SYMBOL_LIST_RES: return typeof(ProtoCSv1ManagerSymbolListRes);
                case (uint)ProtoCSPayloadType.PROTO_POSITION_LIST_REQ: return typeof(ProtoPositionListReq);
                case (uint)ProtoCSPayloadType.PROTO_POSITION_LIST_RES: return typeof(ProtoPositionListRes);
                case (uint)ProtoCSPayloadType.PROTO_PENDING_ORDER_LIST_REQ: return typeof(ProtoPendingOrderListReq);
                case (uint)ProtoCSPayloadType.PROTO_PENDING_ORDER_LIST_RES: return typeof(ProtoPendingOrderListRes);
                case (uint)ProtoCSPayloadType.PROTO_MANAGER_LIST_REQ: return typeof(ProtoManagerListReq);
                case (uint)ProtoCSPayloadType.PROTO_MANAGER_LIST_RES: return typeof(ProtoManagerListRes);
                case (uint)ProtoCSPayloadType.PROTO_LOG_RECORD_LIST_REQ: return typeof(ProtoLogRecordListReq);
                case (uint)ProtoCSPayloadType.PROTO_LOG_RECORD_LIST_RES: return typeof(ProtoLogRecordListRes);
                case (uint)ProtoCSPayloadType.PROTO_BALANCE_HISTORY_LIST_REQ: return typeof(ProtoBalanceHistoryListReq);
                case (uint)ProtoCSPayloadType.PROTO_BALANCE_HISTORY_LIST_RES: return typeof(ProtoBalanceHistoryListRes);
                case (uint)ProtoCSPayloadType.PROTO_EXPOSURE_SYMBOL_LIST_REQ: return typeof(ProtoExposureSymbolListReq);
                case (uint)ProtoCSPayloadType.PROTO_EXPOSURE_SYMBOL_LIST_RES: return typeof(ProtoExposureSymbolListRes);
                case (uint)ProtoCSPayloadType.PROTO_SERVER_SETTINGS_REQ: return typeof(ProtoServerSettingsReq);
                case (uint)ProtoCSPayloadType.PROTO_SERVER_SETTINGS_RES: return typeof(ProtoServerSettingsRes);
                case (uint)ProtoCSPayloadType.PROTO_CURRENCY_LIST_REQ: return typeof(ProtoCurrencyListReq);
                case (uint)ProtoCSPayloadType.PROTO_CURRENCY_LIST_RES: return typeof(ProtoCurrencyListRes);
                case (uint)ProtoCSPayloadType.PROTO_PRICE_STREAM_LIST_REQ: return typeof(ProtoPriceStreamListReq);
                case (uint)ProtoCSPayloadType.PROTO_PRICE_STREAM_LIST_RES: return typeof(ProtoPriceStreamListRes);
                case (uint)ProtoCSPayloadType.PROTO_LIQUIDITY_FEED_LIST_REQ: return typeof(ProtoLiquidityFeedListReq);
                case (uint)ProtoCSPayloadType.PROTO_LIQUIDITY_FEED_LIST_RES: return typeof(ProtoLiquidityFeedListRes);
                case (uint)ProtoCSPayloadType.PROTO_MANAGER_DEAL_LIST_REQ: return typeof(ProtoManagerDealListReq);
                case (uint)ProtoCSPayloadType.PROTO_MANAGER_DEAL_LIST_RES: return typeof(ProtoManagerDealListRes);
                case (uint)ProtoCSPayloadType.PROTO_COUNTRY_LIST_RES: return typeof(ProtoCountryListRes);
                case (uint)ProtoCSPayloadType.PROTO_ASSET_CLASS_LIST_REQ: return typeof(ProtoAssetClassListReq);
                case (uint)ProtoCSPayloadType.PROTO_ASSET_CLASS_LIST_RES: return typeof(ProtoAssetClassListRes);
                case (uint)ProtoCSPayloadType.PROTO_ORDER_LIST_REQ: return typeof(ProtoOrderListReq);
                case (uint)ProtoCSPayloadType.PROTO_ORDER_LIST_RES: return typeof(ProtoOrderListRes);
                case (uint)ProtoCSPayloadType.PROTO_DEAL_OFFSET_LIST_REQ: return typeof(ProtoDealOffsetListReq);
                case (uint)ProtoCSPayloadType.PROTO_DEAL_OFFSET_LIST_RES: return typeof(ProtoDealOffsetListRes);
                case (uint)ProtoCSPayloadType.PROTO_ORDER_MANAGER_LIST_REQ: return typeof(ProtoOrderManagerListReq);
                case (uint)ProtoCSPayloadType.PROTO_ORDER_MANAGER_LIST_RES: return typeof(ProtoOrderManagerListRes);
                case (uint)ProtoCSPayloadType.PROTO_INTRODUCING_BROKER_LIST_REQ: return typeof(ProtoIntroducingBrokerListReq);
                case (uint)ProtoCSPayloadType.PROTO_INTRODUCING_BROKER_LIST_RES: return typeof(ProtoIntroducingBrokerListRes);
                case (uint)ProtoCSPayloadType.PROTO_ORDER_LIST_BY_POSITION_ID_RES: return typeof(ProtoOrderListByPositionIdRes);
                case (uint)ProtoCSPayloadType.PROTO_MANAGER_DEAL_LIST_BY_POSITION_ID_REQ: return typeof(ProtoManagerDealListByPositionIdReq);
                case (uint)ProtoCSPayloadType.PROTO_MANAGER_DEAL_LIST_BY_POSITION_ID_RES: return typeof(ProtoManagerDealListByPositionIdRes);
                case (uint)ProtoCSPayloadType.PROTO_ASSET_LIST_REQ: return typeof(ProtoAssetListReq);
                case (uint)ProtoCSPayloadType.PROTO_ASSET_LIST_RES: return typeof(ProtoAssetListRes);
                case (uint)ProtoCSPayloadType.PROTO_MANAGER_SYMBOL_LIST_REQ: return typeof(ProtoManagerSymbolListReq);
                case (uint)ProtoCSPayloadType.PROTO_MANAGER_SYMBOL_LIST_RES: return typeof(ProtoManagerSymbolListRes);
                case (uint)ProtoCSPayloadType.PROTO_LIGHT_GROUP_LIST_REQ: return typeof(ProtoLightGroupListReq);
                case (uint)ProtoCSPayloadType.PROTO_LIGHT_GROUP_LIST_RES: return typeof(ProtoLightGroupListRes);
                case (uint)ProtoCSPayloadType.PROTO_LIGHT_DEAL_LIST_REQ: return typeof(ProtoLightDealListReq);
                case (uint)ProtoCSPayloadType.PROTO_ASSET_BY_NAME_REQ: return typeof(ProtoAssetByNameReq);
                case (uint)ProtoCSPayloadType.PROTO_ASSET_BY_NAME_RES: return typeof(ProtoAssetByNameRes);
                case (uint)ProtoCSPayloadType.PROTO_SYMBOL_ALIAS_LIST_REQ: return typeof(ProtoSymbolAliasListReq);
                case (uint)ProtoCSPayloadType.PROTO_SYMBOL_ALIAS_LIST_RES: return typeof(ProtoSymbolAliasListRes);
                case (uint)ProtoCSPayloadType.PROTO_CS_V1_MOVE_POSITION_EVENT: return typeof(ProtoCSv1PositionMovedEvent);
                case (uint)ProtoCSPayloadType.PROTO_SYMBOL_DESCRIPTION_REQ: return typeof(ProtoGetSymbolDescriptionReq);
                case (uint)ProtoCSPayloadType.PROTO_SYMBOL_DESCRIPTION_RES: return typeof(ProtoGetSymbolDescriptionRes);
                case (uint)ProtoCSPayloadType.PROTO_UPDATE_REBATE_RATE_REQ: return typeof(ProtoUpdateRebateRateReq);
                case (uint)ProtoCSPayloadType.PROTO_REBATE_RATE_UPDATED_EVENT: return typeof(ProtoRebateRateUpdatedEvent);
                case (uint)ProtoCSPayloadType.PROTO_TRADER_UPDATED_EVENT: return typeof(ProtoTraderUpdatedEvent);
                case (uint)ProtoCSPayloadType.PROTO_GSL_SCHEDULE_CHANGED_EVENT: return typeof(ProtoGSLScheduleChangedEvent);
                case (uint)ProtoCSPayloadType.PROTO_CS_V1_MOVE_POSITION_REQ: return typeof(ProtoCSv1MovePositionReq);
                case (uint)ProtoCSPayloadType.PROTO_CS_V1_MOVE_POSITION_RES: return typeof(ProtoCSv1MovePositionRes);
                case (uint)ProtoCSPayloadType.PROTO_CS_V1_TRADER_LIST_REQ: return typeof(ProtoCSv1TraderListReq);
                case (uint)ProtoCSPayloadType.PROTO_CS_V1_TRADER_LIST_RES: return typeof(ProtoCSv1TraderListRes);
                case (uint)ProtoCSPayloadType.PROTO_SUBSCRIBE_SPOT_QUOTES_REQ: return typeof(ProtoSubscribeSpotQuotesReq);
                case (uint)ProtoCSPayloadType.PROTO_UNSUBSCRIBE_SPOT_QUOTES_REQ: return typeof(ProtoUnsubscribeSpotQuotesReq);
                case (uint)ProtoCSPayloadType.PROTO_TRADER_GET_DEAL_REQ: return typeof(ProtoTraderGetDealReq);
                case (uint)ProtoCSPayloadType.PROTO_TRADER_GET_DEAL_RES: return typeof(ProtoTraderGetDealRes);
                case (uint)ProtoCSPayloadType.PROTO_POSITION_DETAILS_REQ: return typeof(ProtoPositionDetailsReq);
                case (uint)ProtoCSPayloadType.PROTO_EVICT_DEMO_ACCOUNT_LAUNCH_JOB_REQ: return typeof(ProtoEvictDemoAccountLaunchJobReq);
                case (uint)ProtoCSPayloadType.PROTO_EVICT_DEMO_ACCOUNT_LAUNCH_JOB_RES: return typeof(ProtoEvictDemoAccountLaunchJobRes);
                case (uint)ProtoCSPayloadType.PROTO_MANAGER_GET_TRADER_AUTH_TOKEN_REQ: return typeof(ProtoManagerGetTraderAuthTokenReq);
                case (uint)ProtoCSPayloadType.PROTO_MANAGER_GET_TRADER_AUTH_TOKEN_RES: return typeof(ProtoManagerGetTraderAuthTokenRes);
                case (uint)ProtoCSPayloadType.PROTO_TRADER_AUTH_TOKEN_REQ: return typeof(ProtoTraderAuthTokenReq);
                case (uint)ProtoCSPayloadType.PROTO_TRADER_AUTH_TOKEN_RES: return typeof(ProtoTraderAuthTokenRes);
                case (uint)ProtoCSPayloadType.PROTO_TRADER_AUTH_TOKEN_ERROR_RES: return typeof(ProtoTraderAuthTokenErrorRes);
                case (uint)ProtoCSPayloadType.PROTO_TRADER_TRADED_VOLUMES_REQ: return typeof(ProtoTraderTradedVolumesReq);
                case (uint)ProtoCSPayloadType.PROTO_MANAGER_SPLIT_SYMBOL_REQ: return typeof(ProtoManagerSplitSymbolReq);
                case (uint)ProtoCSPayloadType.PROTO_MANAGER_SPLIT_SYMBOL_RES: return typeof(ProtoManagerSplitSymbolRes);
                case (uint)ProtoCSPayloadType.PROTO_BONUS_HISTORY_LIST_REQ: return typeof(ProtoBonusHistoryListReq);
                case (uint)ProtoCSPayloadType.PROTO_BONUS_HISTORY_LIST_RES: return typeof(ProtoBonusHistoryListRes);
                case (uint)ProtoCSPayloadType.PROTO_CHANGE_BALANCE_BY_TRADER_REQ: return typeof(ProtoChangeBalanceByTraderReq);
                case (uint)ProtoCSPayloadType.PROTO_CHANGE_BALANCE_BY_TRADER_RES: return typeof(ProtoChangeBalanceByTraderRes);
                case (uint)ProtoCSPayloadType.PROTO_MANAGER_SESSION_INFO_REQ: return typeof(ProtoManagerSessionInfoReq);
                case (uint)ProtoCSPayloadType.PROTO_MANAGER_SESSION_INFO_RES: return typeof(ProtoManagerSessionInfoRes);
                case (uint)ProtoCSPayloadType.PROTO_LIGHT_SYMBOL_LIST_REQ: return typeof(ProtoLightSymbolListReq);
                case (uint)ProtoCSPayloadType.PROTO_MANAGER_GET_AUTH_TOKEN_REQ: return typeof(ProtoManagerGetAuthTokenReq);
                case (uint)ProtoCSPayloadType.PROTO_MANAGER_GET_AUTH_TOKEN_RES: return typeof(ProtoManagerGetAuthTokenRes);
                case (uint)ProtoCSPayloadType.PROTO_MANAGER_TOKEN_CHECK_REQ: return typeof(ProtoManagerTokenCheckReq);
                case (uint)ProtoCSPayloadType.PROTO_MANAGER_TOKEN_CHECK_RES: return typeof(ProtoManagerTokenCheckRes);
                case (uint)ProtoCSPayloadType.PROTO_TRADER_GET_GSL_SCHEDULE_REQ: return typeof(ProtoTraderGetGSLScheduleReq);
                case (uint)ProtoCSPayloadType.PROTO_TRADER_GET_GSL_SCHEDULE_RES: return typeof(ProtoTraderGetGSLScheduleRes);
                case (uint)ProtoCSPayloadType.PROTO_SESSION_DATA_REQ: return typeof(ProtoSessionDataReq);
                case (uint)ProtoCSPayloadType.PROTO_SESSION_DATA_RES: return typeof(ProtoSessionDataRes);
                case (uint)ProtoCSPayloadType.PROTO_SPLIT_CHART_REQ: return typeof(ProtoSplitChartReq);
                case (uint)ProtoCSPayloadType.PROTO_SPLIT_CHART_RES: return typeof(ProtoSplitChartRes);
                case (uint)ProtoCSPayloadType.PROTO_CS_V1_SYMBOL_SPLIT_HISTORY_REQ: return typeof(ProtoCSv1SymbolSplitHistoryReq);
                case (uint)ProtoCSPayloadType.PROTO_CS_V1_SYMBOL_SPLIT_HISTORY_RES: return typeof(ProtoCSv1SymbolSplitHistoryRes);
                case (uint)ProtoCSPayloadType.PROTO_INACTIVITY_FEE_JOB_REQ: return typeof(ProtoInactivityFeeJobReq);
                case (uint)ProtoCSPayloadType.PROTO_INACTIVITY_FEE_JOB_RES: return typeof(ProtoInactivityFeeJobRes);
                case (uint)ProtoCSPayloadType.PROTO_GET_POSITION_UNREALIZED_PNL_RES: return typeof(ProtoGetPositionUnrealizedPnLRes);
                case (uint)ProtoCSPayloadType.PROTO_CS_V1_TRADER_TOKEN_AUTH_REQ: return typeof(ProtoCSv1TraderAuthTokenReq);
                case (uint)ProtoCSPayloadType.PROTO_CS_V1_TRADER_TOKEN_AUTH_RES: return typeof(ProtoCSv1TraderAuthTokenRes);
                case (uint)ProtoCSPayloadType.PROTO_ASSET_BY_ID_REQ: return typeof(ProtoAssetByIdReq);
                case (uint)ProtoCSPayloadType.PROTO_ASSET_BY_ID_RES: return typeof(ProtoAssetByIdRes);
                case (uint)ProtoCSPayloadType.PROTO_SYMBOL_BY_NAME_REQ: return typeof(ProtoSymbolByNameReq);
                case (uint)ProtoCSPayloadType.PROTO_SYMBOL_BY_NAME_RES: return typeof(ProtoSymbolByNameRes);
                default: return null;
            }
        }
    }
}
