/*
 * Maps a numeric payload type to the message class it names, using one long constant switch and no
 * state of its own. Requests and responses have separate codes, usually next to each other, while
 * events use a single code with no partner. Codes not in the table, including gaps between listed
 * ones, return null rather than throwing. The section labels and the Manager region only group
 * cases for reading. The switch matches by value, so the order of cases and where a new one is
 * added change no result.
 */
using Core.Protobuf.Common;

namespace Core.Protobuf.JavaMirror.Messages;

/// <summary>
/// Implements the mapping interface through TryGetProtoTypeFor alone and holds no fields, so the
/// same code always yields the same type no matter which instance is asked or how often.
/// </summary>
public class JMMessagesMapModule : IProtobufTypesMapModule
{
    /// <summary>
    /// The code is a uint, so there is no negative case: any value either equals one of the listed
    /// constants or falls to default. For example, 4201 returns typeof(ProtoCHServerInfoRes), while
    /// 4080 lies between listed 4079 and 4081 but has no case and so returns null. The result is a
    /// Type, not an instance; building or reading the message is left to the caller.
    /// </summary>
    public Type? TryGetProtoTypeFor(uint payloadType)
    {
        // C# rejects two case labels with the same constant, so each code maps to at most one
        // type. Giving a new message a number that is already used fails to compile instead of
        // silently hiding the older entry.
        switch (payloadType)
        {
            // 4200 and 4201 form a request/response pair on consecutive codes, the usual pattern
            // in this table. Each response still needs its own explicit case, because nothing here
            // derives it from the request code.
            case 4200:
                return typeof(ProtoCHServerInfoReq);
            case 4201:
                return typeof(ProtoCHServerInfoRes);
            // Source order is not numeric order: 4018 follows 4201. Reading top to bottom gives no
            // sorted view of the numbers in use, so search for a number itself before assuming it
            // is free.
            case 4018:
                return typeof(ProtoCHCreateStrategyProviderReq);
            case 4019:
                return typeof(ProtoCHCreateStrategyProviderRes);
            // Parity does not mark the role. Here the request is odd (4081) and its response even
            // (4082), while 4018/4019 put the request on the even code. Don't infer Req or Res
            // from whether a code is odd or even.
            case 4081:
                return typeof(ProtoCHDeleteStrategyProviderReq);
            case 4082:
                return typeof(ProtoCHDeleteStrategyProviderRes);
            // Subscribe and unsubscribe are two independent pairs, 4176/4177 and 4178/4179. Each
            // has explicit cases, and neither is computed from the other.
            case 4176:
                return typeof(ProtoCHSubscribeStrategyProviderUpdateEventsReq);
            case 4177:
                return typeof(ProtoCHSubscribeStrategyProviderUpdateEventsRes);
            case 4178:
                return typeof(ProtoCHUnsubscribeStrategyProviderUpdateEventsReq);
            case 4179:
                return typeof(ProtoCHUnsubscribeStrategyProviderUpdateEventsRes);
            // 4083 is an event and takes one code with no request or response partner, so a single
            // case covers it.
            case 4083:
                return typeof(ProtoCHStrategyProviderUpdateEvent);
            /// Java Mirror Strategy Provider Related Services
            case 4020:
                return typeof(ProtoCHStrategyProviderSearchReq);
            case 4021:
                return typeof(ProtoCHStrategyProviderSearchRes);
            case 4078:
                return typeof(ProtoCHGetMaxRoiReq);
            case 4079:
                return typeof(ProtoCHGetMaxRoiRes);
            case 4088:
                return typeof(ProtoCHGetStrategyProviderFinancialDtlsReq);
            case 4089:
                return typeof(ProtoCHGetStrategyProviderFinancialDtlsRes);
            case 4104:
                return typeof(ProtoCHGetStrategyProviderFollowersHistStatsReq);
            case 4105:
                return typeof(ProtoCHGetStrategyProviderFollowersHistStatsRes);
            /// Java Mirror Followers Related Services.
            case 4022:
                return typeof(ProtoCHCreateStrategyFollowerReq);
            case 4023:
                return typeof(ProtoCHCreateStrategyFollowerRes);
            // Similar operations exist under both a ProtoCH and a ProtoJM name on different codes,
            // for example follower lists on 4028/4029 and 4271/4272. Each code resolves on its
            // own, so both families stay resolvable side by side.
            case 4271:
                return typeof(ProtoJMFollowerListReq);
            case 4272:
                return typeof(ProtoJMFollowerListRes);
            case 4254:
                return typeof(ProtoJMCreateFollowerReq);
            case 4255:
                return typeof(ProtoJMCreateFollowerRes);
            case 4256:
                return typeof(ProtoJMGetConversionRateReq);
            case 4257:
                return typeof(ProtoJMGetConversionRateRes);
            case 4024:
                return typeof(ProtoCHDeleteStrategyFollowerReq);
            case 4025:
                return typeof(ProtoCHDeleteStrategyFollowerRes);

            case 4026:
                return typeof(ProtoCHUpdateStrategyFollowerReq);
            case 4027:
                return typeof(ProtoCHUpdateStrategyFollowerRes);

            case 4092:
                return typeof(ProtoCHStartFollowingReq);
            case 4093:
                return typeof(ProtoCHStartFollowingRes);
            // The stop-following entries interleave: request 4094, then request 4281, then
            // response 4095, with 4282 further down. Because matching is by value, 4094 still
            // yields ProtoCHStopFollowingReq and 4281 yields ProtoJMStopFollowingReq.
            case 4094:
                return typeof(ProtoCHStopFollowingReq);
            case 4281:
                return typeof(ProtoJMStopFollowingReq);
            case 4095:
                return typeof(ProtoCHStopFollowingRes);
            case 4285:
                return typeof(ProtoJMStartFollowingReq);
            case 4286:
                return typeof(ProtoJMStartFollowingRes);
            case 4282:
                return typeof(ProtoJMStopFollowingRes);
            case 4287:
                return typeof(ProtoJMChangeProviderSettingsReq);
            case 4288:
                return typeof(ProtoJMChangeProviderSettingsRes);
            // 4096 is a single-code event placed among follower pairs, like 4083 in the provider
            // group.
            case 4096:
                return typeof(ProtoCHStrategyFollowerUpdateEvent);
            case 4028:
                return typeof(ProtoCHStrategyFollowerListReq);
            case 4029:
                return typeof(ProtoCHStrategyFollowerListRes);
            case 4284:
                return typeof(ProtoJMFollowerEvent);
            // 5037, like 5035 and 5036 further down, lies outside the Manager region. A search for
            // a free 5000-range number limited to that region would miss these three.
            case 5037:
                return typeof(ProtoJMManagerFollowerEvent);
            /// Java Mirror Trader Position Related Services.
            case 4056:
                return typeof(ProtoCHCtidTraderAccountDepositWithdrawHistoryReq);
            case 4057:
                return typeof(ProtoCHCtidTraderAccountDepositWithdrawHistoryRes);

            case 4066:
                return typeof(ProtoCHCtidTraderAccountPositionListReq);
            case 4067:
                return typeof(ProtoCHCtidTraderAccountPositionListRes);
            case 4258:
                return typeof(ProtoJMTraderPositionListReq);
            case 4259:
                return typeof(ProtoJMTraderPositionListRes);
            case 4068:
                return typeof(ProtoCHCtidTraderAccountPendingOrderListReq);
            case 4069:
                return typeof(ProtoCHCtidTraderAccountPendingOrderListRes);
            // Deal lists use ProtoJM pairs in the 4200s (4204/4205 here, 4202/4203 below), while
            // the neighbouring ProtoCH lists use the 4060s. Numeric neighbours are therefore not
            // textual neighbours.
            case 4204:
                return typeof(ProtoJMTraderAccountDealListReq);
            case 4205:
                return typeof(ProtoJMTraderAccountDealListRes);
            case 4184:
                return typeof(ProtoCHGetAccountEquityReq);
            case 4185:
                return typeof(ProtoCHGetAccountEquityRes);

            case 4273:
                return typeof(ProtoJMGetAccountEquityReq);
            case 4274:
                return typeof(ProtoJMGetAccountEquityRes);
            case 4275:
                return typeof(ProtoJMGetUnrealizedFeeReq);
            case 4276:
                return typeof(ProtoJMGetUnrealizedFeeRes);
            case 4131:
                return typeof(ProtoCHUpdateTraderAccountStopLossReq);
            case 4132:
                return typeof(ProtoCHUpdateTraderAccountStopLossRes);
            case 4060:
                return typeof(ProtoCHStrategyProviderDepositWithdrawHistoryReq);
            case 4061:
                return typeof(ProtoCHStrategyProviderDepositWithdrawHistoryRes);
            case 4062:
                return typeof(ProtoCHStrategyProviderPositionListReq);
            case 4063:
                return typeof(ProtoCHStrategyProviderPositionListRes);
            case 4260:
                return typeof(ProtoJMProviderPositionListReq);
            case 4261:
                return typeof(ProtoJMProviderPositionListRes);
            case 4202:
                return typeof(ProtoJMStrategyProviderDealListReq);
            case 4203:
                return typeof(ProtoJMStrategyProviderDealListRes);
            /// Trade Signals Related Service.
            case 4064:
                return typeof(ProtoCHRecentTradeSignalListReq);
            case 4065:
                return typeof(ProtoCHRecentTradeSignalListRes);
            case 4100:
                return typeof(ProtoCHTradeSignalEvent);
            case 4120:
                return typeof(ProtoCHSubscribeTradeSignalsReq);
            case 4121:
                return typeof(ProtoCHSubscribeTradeSignalsRes);
            case 4122:
                return typeof(ProtoCHUnsubscribeTradeSignalsReq);
            case 4123:
                return typeof(ProtoCHUnsubscribeTradeSignalsRes);
            case 4103:
                return typeof(ProtoCHMirrorTradeExecutionEvent);
            /// Mirror Trade Execution Related Service.
            case 4111:
                // Each subscribe pair here has an unsubscribe counterpart on its own codes, such
                // as 4111/4112 against 4113/4114. Adding one side does not make the other
                // resolvable.
                return typeof(ProtoCHSubscribeAccountTradingExecutionEventsReq);
            case 4112:
                return typeof(ProtoCHSubscribeAccountTradingExecutionEventsRes);
            case 4262:
                return typeof(ProtoJMSubscribeTraderExecutionEventsReq);
            case 4263:
                return typeof(ProtoJMSubscribeTraderExecutionEventsRes);
            case 4113:
                return typeof(ProtoCHUnsubscribeAccountTradingExecutionEventsReq);
            case 4114:
                return typeof(ProtoCHUnsubscribeAccountTradingExecutionEventsRes);
            case 4115:
                return typeof(ProtoCHSubscribeStrategyTradingExecutionEventsReq);
            case 4116:
                return typeof(ProtoCHSubscribeStrategyTradingExecutionEventsRes);
            case 4117:
                return typeof(ProtoCHUnsubscribeStrategyTradingExecutionEventsReq);
            case 4118:
                return typeof(ProtoCHUnsubscribeStrategyTradingExecutionEventsRes);
            case 4264:
                return typeof(ProtoJMUnsubscribeTraderExecutionEventsReq);
            case 4265:
                return typeof(ProtoJMUnsubscribeTraderExecutionEventsRes);
            case 4267:
                return typeof(ProtoJMSubscribeProviderExecutionEventsReq);
            case 4268:
                return typeof(ProtoJMSubscribeProviderExecutionEventsRes);
            case 4269:
                return typeof(ProtoJMUnsubscribeProviderExecutionEventsReq);
            case 4270:
                return typeof(ProtoJMUnsubscribeProviderExecutionEventsRes);
            // 4110 and 4266 are trading execution events, one in each name family. Unlike the
            // surrounding entries, neither has a response code.
            case 4110:
                return typeof(ProtoCHTradingExecutionEvent);
            case 4266:
                return typeof(ProtoJMTradingExecutionEvent);
            case 4180:
                return typeof(ProtoCHSendEmailToCTIDReq);
            case 4181:
                return typeof(ProtoCHSendEmailToCTIDRes);
            case 4206:
                return typeof(ProtoJMTraderAccountStatisticsReq);
            case 4207:
                return typeof(ProtoJMTraderAccountStatisticsRes);
            // 4298/4299 resolve to ProtoJMTraderStatistics types, which are distinct from the
            // ProtoJMTraderAccountStatistics pair on 4206/4207 just above. The two similar names
            // must not share a code.
            case 4298:
                return typeof(ProtoJMTraderStatisticsReq);
            case 4299:
                return typeof(ProtoJMTraderStatisticsRes);
            case 4208:
                return typeof(ProtoJMStrategyProviderStatisticsReq);
            case 4209:
                return typeof(ProtoJMStrategyProviderStatisticsRes);
            case 4300:
                return typeof(ProtoJMProviderStatisticsReq);
            case 4301:
                return typeof(ProtoJMProviderStatisticsRes);
            case 4222:
                return typeof(ProtoJMGetStrategyInitialBalanceReq);
            case 4223:
                return typeof(ProtoJMGetStrategyInitialBalanceRes);
            case 4224:
                return typeof(ProtoJMMarkFavoriteStrategyProviderReq);
            case 4225:
                return typeof(ProtoJMMarkFavoriteStrategyProviderRes);
            case 4226:
                return typeof(ProtoJMUnmarkFavoriteStrategyProviderReq);
            case 4227:
                return typeof(ProtoJMUnmarkFavoriteStrategyProviderRes);
            case 4228:
                return typeof(ProtoJMFavoriteStrategyProviderListReq);
            case 4229:
                return typeof(ProtoJMFavoriteStrategyProviderListRes);
            // 4230 and 4231 are consecutive but are both events, not a request/response pair, so
            // adjacent codes do not always mean Req then Res.
            case 4230:
                return typeof(ProtoJMFavoriteStrategyProviderMarkedEvent);
            case 4231:
                return typeof(ProtoJMFavoriteStrategyProviderUnmarkedEvent);
            case 4232:
                return typeof(ProtoJMGetFollowersChartReq);
            case 4233:
                return typeof(ProtoJMGetFollowersChartRes);
            case 4302:
                return typeof(ProtoJMGetTraderInitialBalanceReq);
            case 4303:
                return typeof(ProtoJMGetTraderInitialBalanceRes);
            case 5035:
                return typeof(ProtoJMDepositInvestmentReq);
            case 5036:
                return typeof(ProtoJMDepositInvestmentRes);
            // The provider stop/start pairs 4304 to 4307 have separate Manager counterparts on
            // 5051 to 5054, and each resolves to its own type.
            case 4304:
                return typeof(ProtoJMStopProviderReq);
            case 4305:
                return typeof(ProtoJMStopProviderRes);
            case 4306:
                return typeof(ProtoJMStartProviderReq);
            case 4307:
                return typeof(ProtoJMStartProviderRes);
            case 4308:
                return typeof(ProtoJMPlantStatusListReq);
            case 4309:
                return typeof(ProtoJMPlantStatusListRes);
            case 4310:
                return typeof(ProtoJMSharingTraderReq);
            case 4311:
                return typeof(ProtoJMSharingTraderRes);
            case 4312:
                return typeof(ProtoJMDeleteSharingTraderReq);
            case 4313:
                return typeof(ProtoJMDeleteSharingTraderRes);
            case 4314:
                return typeof(ProtoJMGetSharingTraderReq);
            case 4315:
                return typeof(ProtoJMGetSharingTraderRes);
            case 4316:
                return typeof(ProtoJMGetSharingCodeReq);
            case 4317:
                return typeof(ProtoJMGetSharingCodeRes);
            // 4318 is a lone event. The next numbers, 4319 and 4320, are listed later, inside the
            // Manager region.
            case 4318:
                return typeof(ProtoJMSharingCodeEvent);
            #region Manager

            // The Manager block opens with 5000/5001 as a request/response pair, and consecutive
            // pairs run on through 5009.
            case 5000:
                return typeof(ProtoJMManagerTokenAuthReq);
            case 5001:
                return typeof(ProtoJMManagerTokenAuthRes);
            case 5002:
                return typeof(ProtoCHManagerCurrentCollBalanceReq);
            case 5003:
                return typeof(ProtoCHManagerCurrentCollBalanceRes);
            case 5004:
                return typeof(ProtoCHManagerChangeCollBalanceEmailsReq);
            case 5005:
                return typeof(ProtoCHManagerChangeCollBalanceEmailsRes);
            case 5006:
                return typeof(ProtoCHManagerChangeCollBalanceNotificationReq);
            case 5007:
                return typeof(ProtoCHManagerChangeCollBalanceNotificationRes);
            case 5008:
                return typeof(ProtoCHManagerCollBalanceReportReq);
            case 5009:
                return typeof(ProtoCHManagerCollBalanceReportRes);

            case 5019:
                return typeof(ProtoCHManagerGetMirroringAccountsListReq);
            case 5020:
                return typeof(ProtoCHManagerGetMirroringAccountsListRes);
            case 5021:
                return typeof(ProtoCHManagerGetMirroringPositionsListReq);
            // The response on 5022 is ProtoCHManagerGetPositionsAccountsListRes, so a text search
            // for the 5021 request's name with Res in place of Req will not find it.
            case 5022:
                return typeof(ProtoCHManagerGetPositionsAccountsListRes);
            case 5025:
                return typeof(ProtoCHManagerGetMirroringDealsListReq);
            case 5026:
                return typeof(ProtoCHManagerGetMirroringDealsListRes);

            case 5027:
                return typeof(ProtoJMManagerGetFollowerListReq);
            case 5028:
                return typeof(ProtoJMManagerGetFollowerListRes);
            // 5029 and 4277 are both create-follower events in different families. They are
            // separate entries resolving to different types, as are 5030 and 4283 for updates.
            case 5029:
                return typeof(ProtoJMManagerCreateFollowerEvent);
            case 4277:
                return typeof(ProtoJMCreateFollowerEvent);
            case 4280:
                return typeof(ProtoJMDeleteFollowerEvent);
            case 4283:
                return typeof(ProtoJMUpdateFollowerEvent);
            case 5030:
                return typeof(ProtoJMManagerUpdateFollowerEvent);
            case 5031:
                return typeof(ProtoJMManagerStartFollowingReq);
            case 5032:
                return typeof(ProtoJMManagerStartFollowingRes);
            case 5033:
                return typeof(ProtoJMManagerStopFollowingReq);
            case 5034:
                return typeof(ProtoJMManagerStopFollowingRes);
            // The codes 4277 to 4288 are split between this region and the follower section above
            // (4281, 4282 and 4284 to 4288 there). Check the whole switch before taking a number
            // in this span.
            case 4278:
                return typeof(ProtoJMWithdrawInvestmentReq);
            case 4279:
                return typeof(ProtoJMWithdrawInvestmentRes);
            case 5038:
                return typeof(ProtoJMManagerProviderEvent);
            // 4210 to 4221 are six request/response pairs with the request on the even code. The
            // adjacent 4222 to 4233 are listed earlier, outside this region.
            case 4210:
                return typeof(ProtoJMGetTraderRoiHistoryReq);
            case 4211:
                return typeof(ProtoJMGetTraderRoiHistoryRes);
            case 4212:
                return typeof(ProtoJMGetStrategyProviderRoiHistoryReq);
            case 4213:
                return typeof(ProtoJMGetStrategyProviderRoiHistoryRes);
            case 4214:
                return typeof(ProtoJMGetTraderFinancialHistoryReq);
            case 4215:
                return typeof(ProtoJMGetTraderFinancialHistoryRes);
            case 4216:
                return typeof(ProtoJMGetProviderFinancialHistoryReq);
            case 4217:
                return typeof(ProtoJMGetProviderFinancialHistoryRes);
            case 4218:
                return typeof(ProtoJMGetTraderMonthlyRoiReq);
            case 4219:
                return typeof(ProtoJMGetTraderMonthlyRoiRes);
            case 4220:
                return typeof(ProtoJMGetStrategyProviderMonthlyRoiReq);
            case 4221:
                return typeof(ProtoJMGetStrategyProviderMonthlyRoiRes);
            case 4234:
                return typeof(ProtoJMTWRoiByTraderReq);
            case 4235:
                return typeof(ProtoJMTWRoiByTraderRes);
            case 4236:
                return typeof(ProtoJMTWRoiByProviderReq);
            case 4237:
                return typeof(ProtoJMTWRoiByProviderRes);
            // 4238/4239 are ProtoJMStrategyProviderSearch types, distinct from the ProtoCH search
            // pair on 4020/4021. Both names exist, each on its own code.
            case 4238:
                return typeof(ProtoJMStrategyProviderSearchReq);
            case 4239:
                return typeof(ProtoJMStrategyProviderSearchRes);
            case 4240:
                return typeof(ProtoJMGetAllTimeTWRoiByTraderReq);
            case 4241:
                return typeof(ProtoJMGetAllTimeTWRoiByTraderRes);
            case 4242:
                return typeof(ProtoJMGetStrategyProviderReq);
            case 4243:
                return typeof(ProtoJMGetStrategyProviderRes);
            case 4249:
                return typeof(ProtoJMGetProviderFollowersStatsReq);
            case 4250:
                return typeof(ProtoJMGetProviderFollowersStatsRes);
            case 4251:
                return typeof(ProtoJMCreateStrategyProviderReq);
            case 4252:
                return typeof(ProtoJMCreateStrategyProviderRes);
            case 4253:
                return typeof(ProtoJMStrategyProviderUpdateEvent);
            case 4289:
                return typeof(ProtoJMProviderEvent);
            case 4290:
                return typeof(ProtoJMCreateInviteLinkReq);
            case 4291:
                return typeof(ProtoJMCreateInviteLinkRes);
            case 4292:
                return typeof(ProtoJMInviteLinkListReq);
            case 4293:
                return typeof(ProtoJMInviteLinkListRes);
            case 4294:
                return typeof(ProtoJMDeleteInviteLinkReq);
            case 4295:
                return typeof(ProtoJMDeleteInviteLinkRes);
            case 4296:
                return typeof(ProtoJMMarkInviteLinkReq);
            case 4297:
                return typeof(ProtoJMMarkInviteLinkRes);
            case 4319:
                return typeof(ProtoJMGetPeriodTWRoiByTraderReq);
            case 4320:
                return typeof(ProtoJMGetPeriodTWRoiByTraderRes);

            // 4246 is an event placed between the set pair 4244/4245 and the get pair 4247/4248,
            // which is why the get request falls on an odd code.
            case 4244:
                return typeof(ProtoJMSetMirroringEquitySLReq);
            case 4245:
                return typeof(ProtoJMSetMirroringEquitySLRes);
            case 4246:
                return typeof(ProtoJMMirroringEquitySLEvent);
            case 4247:
                return typeof(ProtoJMGetMirroringEquitySLReq);
            case 4248:
                return typeof(ProtoJMGetMirroringEquitySLRes);

            case 5039:
                return typeof(ProtoJMManagerGetCollBalanceHistoryReq);
            case 5040:
                return typeof(ProtoJMManagerGetCollBalanceHistoryRes);

            case 5041:
                return typeof(ProtoJMManagerLogRecordListReq);
            case 5042:
                return typeof(ProtoJMManagerLogRecordListRes);
            case 5043:
                return typeof(ProtoJMManagerLogRecordByIdReq);
            case 5044:
                return typeof(ProtoJMManagerLogRecordByIdRes);
            case 5045:
                return typeof(ProtoJMManagerProviderListReq);
            case 5046:
                return typeof(ProtoJMManagerProviderListRes);
            case 5047:
                return typeof(ProtoJMManagerDepositInvestmentReq);
            case 5048:
                return typeof(ProtoJMManagerDepositInvestmentRes);
            case 5049:
                return typeof(ProtoJMManagerWithdrawInvestmentReq);
            case 5050:
                return typeof(ProtoJMManagerWithdrawInvestmentRes);
            case 5051:
                return typeof(ProtoJMManagerStopProviderReq);
            case 5052:
                return typeof(ProtoJMManagerStopProviderRes);
            case 5053:
                return typeof(ProtoJMManagerStartProviderReq);
            case 5054:
                return typeof(ProtoJMManagerStartProviderRes);
            case 5055:
                return typeof(ProtoJMManagerGetStrategyProviderReq);
            case 5056:
                return typeof(ProtoJMManagerGetStrategyProviderRes);
            case 5057:
                return typeof(ProtoJMManagerGetStrategyProviderByLoginReq);
            case 5058:
                return typeof(ProtoJMManagerGetStrategyProviderByLoginRes);
            case 5059:
                return typeof(ProtoJMManagerGetFollowerByLoginReq);
            case 5060:
                return typeof(ProtoJMManagerGetFollowerByLoginRes);
            case 5061:
                return typeof(ProtoJMAvailableFundsReq);
            case 5062:
                return typeof(ProtoJMAvailableFundsRes);
            case 5063:
                return typeof(ProtoJMCollateralReportReq);
            case 5064:
                return typeof(ProtoJMCollateralReportRes);
            // The ProtoJM pairs 4321/4322, 4323/4324 and 4325/4326 are scattered among 5000-range
            // Manager codes, so locate these numbers by search rather than by position.
            case 4321:
                return typeof(ProtoJMChangeSendOwnStatementReq);
            case 4322:
                return typeof(ProtoJMChangeSendOwnStatementRes);
            case 5065:
                return typeof(ProtoJMCollateralHistoryReq);
            case 5066:
                return typeof(ProtoJMCollateralHistoryRes);
            case 4323:
                return typeof(ProtoJMGetFollowersEquityAndAllTimeRoiByCtidReq);
            case 4324:
                return typeof(ProtoJMGetFollowersEquityAndAllTimeRoiByCtidRes);
            // The blacklist group runs add 5067/5068 and delete 5069/5070, then the single event
            // 5071, then the list pair 5072/5073. The event shifts the list request onto an even
            // code.
            case 5067:
                return typeof(ProtoJMManagerAddStrategyToBlackListReq);
            case 5068:
                return typeof(ProtoJMManagerAddStrategyToBlackListRes);
            case 5069:
                return typeof(ProtoJMManagerDeleteStrategyFromBlackListReq);
            case 5070:
                return typeof(ProtoJMManagerDeleteStrategyFromBlackListRes);
            case 5071:
                return typeof(ProtoJMManagerStrategyBlackListUpdatedEvent);
            case 5072:
                return typeof(ProtoJMManagerStrategyBlackListReq);
            case 5073:
                return typeof(ProtoJMManagerStrategyBlackListRes);
            case 4325:
                return typeof(ProtoJMBrokerNameStatusListReq);
            case 4326:
                return typeof(ProtoJMBrokerNameStatusListRes);
            // The ProtoJMv1 portfolio entries 5074 to 5081 are four consecutive pairs and hold the
            // highest codes listed. Any value above 5081 reaches default.
            case 5074:
                return typeof(ProtoJMv1ManagerPortfolioCreateReq);
            case 5075:
                return typeof(ProtoJMv1ManagerPortfolioCreateRes);
            case 5076:
                return typeof(ProtoJMv1ManagerPortfolioUpdateReq);
            case 5077:
                return typeof(ProtoJMv1ManagerPortfolioUpdateRes);
            case 5078:
                return typeof(ProtoJMv1ManagerPortfolioDeleteReq);
            case 5079:
                return typeof(ProtoJMv1ManagerPortfolioDeleteRes);
            case 5080:
                return typeof(ProtoJMv1ManagerPortfolioPictureUpdateReq);
            case 5081:
                return typeof(ProtoJMv1ManagerPortfolioPictureUpdateRes);

            #endregion
            // Null is the only signal for an unknown code, since no exception is thrown. Callers
            // need to check for null before using the Type. This covers 0, every unlisted gap such
            // as 4080, and anything above 5081.
            default:
                return null;
        }
    }
}
