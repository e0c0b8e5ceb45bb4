/*
 * Resolves a numeric payload type to the .NET Type of the message class that goes with it, and
 * returns null when the number is not known. The whole lookup is one switch in TryGetProtoTypeFor
 * on the uint argument. It keeps no state and creates no objects, so the result depends only on
 * the number passed in. Most numbers come in pairs, with a ...Req type at N and its ...Res type at
 * N+1, while ...Event types take single numbers of their own. The cases are not in numeric order,
 * and the ranges have gaps that fall through to the default branch.
 */
using System;
using Core.Protobuf.Common;
using Core.Protobuf.JavaMirror.Messages;

namespace Core.Protobuf.CId.Messages
{
    /// <summary>
    /// The class has no fields, so every instance gives the same answers and concurrent calls to
    /// the lookup do not interact. It meets IProtobufTypesMapModule with this one lookup method.
    /// </summary>
    public class CIDMessagesMapModule : IProtobufTypesMapModule
    {
        /// <summary>
        /// Returns a Type, not a message instance, so creating or parsing the message is left to
        /// whoever calls this. An unknown number gives null instead of an exception, so check any
        /// result for null before using it.
        /// </summary>
        public Type TryGetProtoTypeFor(uint payloadType)
        {
            // A switch over constant uint labels matches on value, so the order of the cases below
            // has no effect on which type comes back. The compiler rejects a repeated case label,
            // so each number maps to at most one type. Reusing a number for a new message
            // therefore fails at build time instead of hiding the older entry.
            switch (payloadType)
            {
                // Request and response numbers are usually next to each other: 1000 yields the
                // create request type and 1001 its response. Many pairs keep this N and N+1
                // spacing, but not all, as later cases show.
                case 1000: return typeof(ProtoCHCreateCtidReq);
                case 1001: return typeof(ProtoCHCreateCtidRes);
                // The list jumps from 1001 to 1046. The numbers in between are mapped further down
                // (1002 and 1003, for example, appear much later), so a case's position says
                // nothing about its numeric neighbours.
                case 1046: return typeof(ProtoCHConfirmCtidReq);
                case 1047: return typeof(ProtoCHConfirmCtidRes);
                case 1048: return typeof(ProtoCHResendCtidConfirmationCodeReq);
                case 1049: return typeof(ProtoCHResendCtidConfirmationCodeRes);
                // 1052 and 1053 follow 1048 and 1049 directly here, while 1050 and 1051 sit a few
                // lines lower. Finding a given number means searching the whole switch.
                case 1052: return typeof(ProtoCHConfirmResetCtidPasswordReq);
                case 1053: return typeof(ProtoCHConfirmResetCtidPasswordRes);
                case 1054: return typeof(ProtoCHChangeCtidPasswordReq);
                case 1055: return typeof(ProtoCHChangeCtidPasswordRes);
                // 1004 to 1007 are two request/response pairs placed after numbers in the 1050s.
                // Because lookup is by value, moving these lines would not change any result.
                case 1004: return typeof(ProtoCHCheckEmailReq);
                case 1005: return typeof(ProtoCHCheckEmailRes);
                case 1006: return typeof(ProtoCHCheckNicknameReq);
                case 1007: return typeof(ProtoCHCheckNicknameRes);
                case 1050: return typeof(ProtoCHCreateCtidFacebookReq);
                case 1051: return typeof(ProtoCHCreateCtidFacebookRes);
                case 1038: return typeof(ProtoCHAuthCtidFacebookReq);
                case 1039: return typeof(ProtoCHAuthCtidFacebookRes);
                // 1108/1109 is listed before 1106/1107. Either order gives the same answer. When a
                // pair is added, only its two numbers need to be unused; its position in the list
                // does not matter.
                case 1108: return typeof(ProtoCHCreateCtidGoogleReq);
                case 1109: return typeof(ProtoCHCreateCtidGoogleRes);
                case 1106: return typeof(ProtoCHAuthCtidGoogleReq);
                case 1107: return typeof(ProtoCHAuthCtidGoogleRes);
                // 1174/1175 and 1263/1264 each keep the N, N+1 request/response spacing even
                // though they are far apart in number.
                case 1174: return typeof(ProtoCHGeoIpCountryReq);
                case 1175: return typeof(ProtoCHGeoIpCountryRes);
                case 1263: return typeof(ProtoCIDCountryListReq);
                case 1264: return typeof(ProtoCIDCountryListRes);
                // 1002 and 1003 fill the gap between 1001 and 1004. With them, every number from
                // 1000 through 1009 has a case, each exactly once.
                case 1002: return typeof(ProtoCHAuthCtidReq);
                case 1003: return typeof(ProtoCHAuthCtidRes);
                case 1128: return typeof(ProtoCHCtidTokenAuthReq);
                case 1129: return typeof(ProtoCHCtidTokenAuthRes);
                case 1182: return typeof(ProtoCHSocialAuthCtidReq);
                case 1183: return typeof(ProtoCHSocialAuthCtidRes);
                case 1150: return typeof(ProtoCHRevokeCtidAuthTokenReq);
                case 1151: return typeof(ProtoCHRevokeCtidAuthTokenRes);
                // These types use the ProtoCID prefix while their neighbours use ProtoCH. The
                // lookup treats both alike, since only the number decides the case.
                case 1228: return typeof(ProtoCIDKillSessionReq);
                case 1229: return typeof(ProtoCIDKillSessionRes);
                // Event types break the pairing: 1130, 1173 and 1135 each map to one type, and no
                // request or response at a neighbouring number is tied to them. 1131 and 1132 have
                // no case at all, so they return null.
                case 1130: return typeof(ProtoCHCtidAuthEvent);
                case 1173: return typeof(ProtoCHCtidTokenIsNotAuthenticatedEvent);
                case 1135: return typeof(ProtoCHCtidUpdateEvent);
                // 1008 to 1013 complete the unbroken run that starts at 1000, adding three more
                // request/response pairs. 1014 onward are listed later with the preference types.
                case 1008: return typeof(ProtoCHCtidTraderAccountListReq);
                case 1009: return typeof(ProtoCHCtidTraderAccountListRes);
                case 1010: return typeof(ProtoCHLinkTraderAccountReq);
                case 1011: return typeof(ProtoCHLinkTraderAccountRes);
                case 1012: return typeof(ProtoCHUnlinkTraderAccountReq);
                case 1013: return typeof(ProtoCHUnlinkTraderAccountRes);
                // 1080 is a standalone event. 1078 and 1079 have no case and fall through to null.
                case 1080: return typeof(ProtoCHTraderAccountUpdateEvent);
                case 1076: return typeof(ProtoCHCreateDemoTraderAccountReq);
                case 1077: return typeof(ProtoCHCreateDemoTraderAccountRes);
                case 1145: return typeof(ProtoCHGetTraderAccountAuthTokenReq);
                case 1146: return typeof(ProtoCHGetTraderAccountAuthTokenRes);
                case 1186: return typeof(ProtoCHChangeTraderPasswordReq);
                case 1187: return typeof(ProtoCHChangeTraderPasswordRes);
                case 1188: return typeof(ProtoCIDSendConfirmationEmailReq);
                case 1189: return typeof(ProtoCIDSendConfirmationEmailRes);
                // 1500 to 1510 form an unbroken block: four request/response pairs from 1500 to
                // 1507, then three events at 1508, 1509 and 1510 with no partner numbers.
                case 1500: return typeof(ProtoCHNotificationsListReq);
                case 1501: return typeof(ProtoCHNotificationsListRes);
                case 1502: return typeof(ProtoCHUpdateNotificationReq);
                case 1503: return typeof(ProtoCHUpdateNotificationRes);
                case 1504: return typeof(ProtoCHMarginCallUpdateReq);
                case 1505: return typeof(ProtoCHMarginCallUpdateRes);
                case 1506: return typeof(ProtoCHCrudPriceAlertReq);
                case 1507: return typeof(ProtoCHCrudPriceAlertRes);
                case 1508: return typeof(ProtoCHNotificationUpdateEvent);
                case 1509: return typeof(ProtoCHPriceAlertUpdateEvent);
                case 1510: return typeof(ProtoCHMarginCallUpdateEvent);
                // 1032 to 1037 and 1042/1043 are pairs spread over these lines. 1038 and 1039 are
                // mapped above among the auth types. 1040 and 1041 have no case, so those two
                // return null.
                case 1034: return typeof(ProtoCHSubscribeNotificationReq);
                case 1035: return typeof(ProtoCHSubscribeNotificationRes);
                case 1036: return typeof(ProtoCHUnsubscribeNotificationReq);
                case 1037: return typeof(ProtoCHUnsubscribeNotificationRes);
                case 1042: return typeof(ProtoCHNotificationSubscriptionListReq);
                case 1043: return typeof(ProtoCHNotificationSubscriptionListRes);
                // 1147 is an event. It sits numerically between 1146 and 1148, both of which
                // belong to other pairs.
                case 1147: return typeof(ProtoCHNotificationSubscriptionUpdateEvent);
                case 1032: return typeof(ProtoCHUpdateNotificationSubscriptionReq);
                case 1033: return typeof(ProtoCHUpdateNotificationSubscriptionRes);
                // 1511/1512 and 1524/1525 are push-token pairs. The numbers between them, 1513 to
                // 1523, map to log, file upload and file download types further down.
                case 1511: return typeof(ProtoCIDClientSubscribePushTokenReq);
                case 1512: return typeof(ProtoCIDClientSubscribePushTokenRes);
                case 1524: return typeof(ProtoCIDUnauthorizedClientSubscribePushTokenReq);
                case 1525: return typeof(ProtoCIDUnauthorizedClientSubscribePushTokenRes);
                // The preference types take scattered numbers: 1014 to 1017, 1030/1031, 1097 to
                // 1099 and 1133 to 1144. Each keeps Req at N and Res at N+1, apart from the single
                // events at 1099 and 1144.
                case 1030: return typeof(ProtoCHGetPreferenceNamesReq);
                case 1031: return typeof(ProtoCHGetPreferenceNamesRes);
                case 1014: return typeof(ProtoCHGetPreferenceReq);
                case 1015: return typeof(ProtoCHGetPreferenceRes);
                case 1016: return typeof(ProtoCHStorePreferenceReq);
                case 1017: return typeof(ProtoCHStorePreferenceRes);
                case 1133: return typeof(ProtoCHAppendPreferenceReq);
                case 1134: return typeof(ProtoCHAppendPreferenceRes);
                case 1097: return typeof(ProtoCHDeletePreferenceReq);
                case 1098: return typeof(ProtoCHDeletePreferenceRes);
                case 1099: return typeof(ProtoCHPreferenceUpdateEvent);
                case 1136: return typeof(ProtoCHAddPreferenceListEntryReq);
                case 1137: return typeof(ProtoCHAddPreferenceListEntryRes);
                case 1138: return typeof(ProtoCHGetPreferenceListEntryReq);
                case 1139: return typeof(ProtoCHGetPreferenceListEntryRes);
                case 1140: return typeof(ProtoCHGetPreferenceListEntriesReq);
                case 1141: return typeof(ProtoCHGetPreferenceListEntriesRes);
                case 1142: return typeof(ProtoCHGetPreferenceListEntriesIdsReq);
                case 1143: return typeof(ProtoCHGetPreferenceListEntriesIdsRes);
                case 1144: return typeof(ProtoCHPreferenceListUpdateEvent);
                case 1148: return typeof(ProtoCHGetIbCtidReferralListReq);
                case 1149: return typeof(ProtoCHGetIbCtidReferralListRes);
                case 1226: return typeof(ProtoCIDCreateReferralReq);
                case 1227: return typeof(ProtoCIDCreateReferralRes);
                // 1152 to 1158 run without gaps: two pairs, the event at 1156, then a further pair
                // at 1157/1158. Here the request sits at an odd number and the response at an even
                // one.
                case 1152: return typeof(ProtoCHSubscribeMarketSentimentReq);
                case 1153: return typeof(ProtoCHSubscribeMarketSentimentRes);
                case 1154: return typeof(ProtoCHUnsubscribeMarketSentimentReq);
                case 1155: return typeof(ProtoCHUnsubscribeMarketSentimentRes);
                case 1156: return typeof(ProtoCHMarketSentimentEvent);
                case 1157: return typeof(ProtoCHMarketSentimentHistoryReq);
                case 1158: return typeof(ProtoCHMarketSentimentHistoryRes);
                case 1126: return typeof(ProtoCHGetSessionIdReq);
                case 1127: return typeof(ProtoCHGetSessionIdRes);
                // 1090/1091, 1124/1125, 1163/1164 and 1180/1181 are isolated pairs. Their
                // neighbours, such as 1092 or 1179, have no case and return null.
                case 1090: return typeof(ProtoCHSubmitFeedbackReq);
                case 1091: return typeof(ProtoCHSubmitFeedbackRes);
                case 1124: return typeof(ProtoCHServerInfoReq);
                case 1125: return typeof(ProtoCHServerInfoRes);
                case 1163: return typeof(ProtoCHSendWireTransferDetailsReq);
                case 1164: return typeof(ProtoCHSendWireTransferDetailsRes);
                case 1180: return typeof(ProtoCHSendEmailToCTIDReq);
                case 1181: return typeof(ProtoCHSendEmailToCTIDRes);
                // The 1900 to 1910 block only partly follows the pairing. 1910 is a request listed
                // right after 1901, and 1911 has no case, so a lookup of 1911 returns null. 1902
                // to 1909 pair up normally.
                case 1900: return typeof(ProtoCHElronexAuthCtidReq);
                case 1901: return typeof(ProtoCHElronexAuthCtidRes);
                case 1910: return typeof(ProtoCHElronexTokenAuthReq);
                case 1902: return typeof(ProtoCHElronexOneTimeTokenAuthCtidReq);
                case 1903: return typeof(ProtoCHElronexOneTimeTokenAuthCtidRes);
                case 1904: return typeof(ProtoCHElronexGetOneTimeTokenReq);
                case 1905: return typeof(ProtoCHElronexGetOneTimeTokenRes);
                case 1906: return typeof(ProtoCHElronexChangeCtidPasswordReq);
                case 1907: return typeof(ProtoCHElronexChangeCtidPasswordRes);
                case 1908: return typeof(ProtoCHElronexForgotCtidPasswordReq);
                case 1909: return typeof(ProtoCHElronexForgotCtidPasswordRes);
                // 1224/1225 and 1282/1283 are placed here by topic, not by number. 1224 and 1225
                // lie just below the 1226/1227 pair listed earlier.
                case 1224: return typeof(ProtoCIDGetOneTimeAuthTokenReq);
                case 1225: return typeof(ProtoCIDGetOneTimeAuthTokenRes);
                case 1282: return typeof(ProtoCIDCreateInAppOneTimeTokenReq);
                case 1283: return typeof(ProtoCIDCreateInAppOneTimeTokenRes);
                // 1165 to 1172 are four pairs in a row with each request at an odd number. This
                // parity differs from blocks such as 1000 to 1013, so code must not infer request
                // or response from whether a number is even.
                case 1165: return typeof(ProtoCHCtidTraderAccountTransactionSubmitReq);
                case 1166: return typeof(ProtoCHCtidTraderAccountTransactionSubmitRes);
                case 1167: return typeof(ProtoCHCtidTraderAccountTransactionRevokeReq);
                case 1168: return typeof(ProtoCHCtidTraderAccountTransactionRevokeRes);
                case 1169: return typeof(ProtoCHCtidTraderAccountTransactionHistoryListReq);
                case 1170: return typeof(ProtoCHCtidTraderAccountTransactionHistoryListRes);
                case 1171: return typeof(ProtoCHCtidTraderAccountTransactionReq);
                case 1172: return typeof(ProtoCHCtidTraderAccountTransactionRes);
                // In the 2000 range, 2000/2001 is followed by pairs from 2010, events at 2014 and
                // 2027, and 2023/2024. 2002 to 2009 and 2019 to 2022 have no case.
                case 2000: return typeof(ProtoCHManagerTokenAuthReq);
                case 2001: return typeof(ProtoCHManagerTokenAuthRes);
                case 2010: return typeof(ProtoCHManagerCreateCtidReq);
                case 2011: return typeof(ProtoCHManagerCreateCtidRes);
                case 2012: return typeof(ProtoCHManagerLinkTraderAccountReq);
                case 2013: return typeof(ProtoCHManagerLinkTraderAccountRes);
                // 2014 and 2027 are events listed next to each other although they are 13 apart in
                // number.
                case 2014: return typeof(ProtoCHManagerTraderAccountLinkedEvent);
                case 2027: return typeof(ProtoCHManagerTraderAccountUnlinkedEvent);
                case 2015: return typeof(ProtoCHManagerGetAccountListLinkedToCtidReq);
                case 2016: return typeof(ProtoCHManagerGetAccountListLinkedToCtidRes);
                case 2017: return typeof(ProtoCHManagerCtidListReq);
                case 2018: return typeof(ProtoCHManagerCtidListRes);
                case 2023: return typeof(ProtoCHManagerGetCtidByTraderLoginReq);
                case 2024: return typeof(ProtoCHManagerGetCtidByTraderLoginRes);
                // 2036 to 2043 hold pairs at 2036/2037 and 2038/2039, an event at 2041 and a pair
                // at 2042/2043. 2040 has no case and returns null.
                case 2036: return typeof(ProtoCIDManagerCtidListReq);
                case 2037: return typeof(ProtoCIDManagerCtidListRes);
                case 2038: return typeof(ProtoCIDManagerCtidPerPlantUpdateReq);
                case 2039: return typeof(ProtoCIDManagerCtidPerPlantUpdateRes);
                case 2041: return typeof(ProtoCIDManagerCtidPerPlantUpdateEvent);
                case 2042: return typeof(ProtoCIDManagerExpiryDocumentListReq);
                case 2043: return typeof(ProtoCIDManagerExpiryDocumentListRes);
                // The 6000 range starts here at 6002, while 6000 and 6001 appear further down.
                // Events at 6004, 6010 and 6017 break up the pairs.
                case 6002: return typeof(ProtoCIDCrudHookReq);
                case 6003: return typeof(ProtoCIDCrudHookRes);
                case 6004: return typeof(ProtoCIDHookChangedEvent);
                case 6006: return typeof(ProtoCIDHookListReq);
                case 6007: return typeof(ProtoCIDHookListRes);
                case 6015: return typeof(ProtoCIDCrudFunnelReq);
                case 6016: return typeof(ProtoCIDCrudFunnelRes);
                case 6017: return typeof(ProtoCIDFunnelChangedEvent);
                case 6019: return typeof(ProtoCIDFunnelListReq);
                case 6020: return typeof(ProtoCIDFunnelListRes);
                case 6008: return typeof(ProtoCIDMarketingLinkCreateReq);
                case 6009: return typeof(ProtoCIDMarketingLinkCreateRes);
                case 6010: return typeof(ProtoCIDMarketingLinkCreatedEvent);
                case 6011: return typeof(ProtoCIDMarketingLinkByIdReq);
                case 6012: return typeof(ProtoCIDMarketingLinkByIdRes);
                case 6013: return typeof(ProtoCIDMarketingLinkListReq);
                case 6014: return typeof(ProtoCIDMarketingLinkListRes);
                case 6021: return typeof(ProtoCIDMarketingCtidListReq);
                case 6022: return typeof(ProtoCIDMarketingCtidListRes);
                // 2049/2050 sits inside the 6000 block. Its placement has no effect on the result.
                case 2049: return typeof(ProtoCIDManagerGetAnonymHistoryReq);
                case 2050: return typeof(ProtoCIDManagerGetAnonymHistoryRes);
                case 6027: return typeof(ProtoCIDMarketingGetLinkClicksReq);
                case 6028: return typeof(ProtoCIDMarketingGetLinkClicksRes);
                // 3000 to 3006 run without gaps: three pairs and an event at 3006. 3007 has no
                // case.
                case 3000: return typeof(ProtoCHVeldarixGetOneTimeTokenReq);
                case 3001: return typeof(ProtoCHVeldarixGetOneTimeTokenRes);
                case 3002: return typeof(ProtoCHVeldarixSendRegistrationAndQuestionnaireReq);
                case 3003: return typeof(ProtoCHVeldarixSendRegistrationAndQuestionnaireRes);
                case 3004: return typeof(ProtoCHVeldarixCreateTraderAccountReq);
                case 3005: return typeof(ProtoCHVeldarixCreateTraderAccountRes);
                case 3006: return typeof(ProtoCHVeldarixProfileUpdateEvent);
                // Every number from 1190 to 1216 has a case. The pairs run from 1190/1191, the
                // event takes 1198, and after it the requests move to odd numbers, from 1199/1200
                // up to 1215/1216.
                case 1190: return typeof(ProtoCIDCtidKycUpdateUserReq);
                case 1191: return typeof(ProtoCIDCtidKycUpdateUserRes);
                case 1192: return typeof(ProtoCIDCtidKycUpdateBrokerReq);
                case 1193: return typeof(ProtoCIDCtidKycUpdateBrokerRes);
                case 1194: return typeof(ProtoCIDCtidGetKycUserReq);
                case 1195: return typeof(ProtoCIDCtidGetKycUserRes);
                case 1196: return typeof(ProtoCIDCtidGetKycBrokerReq);
                case 1197: return typeof(ProtoCIDCtidGetKycBrokerRes);
                case 1198: return typeof(ProtoCIDCtidKycUpdateEvent);
                case 1199: return typeof(ProtoCIDCtidSubmitKycReq);
                case 1200: return typeof(ProtoCIDCtidSubmitKycRes);
                case 1201: return typeof(ProtoCIDCtidKycDocumentUploadUserReq);
                case 1202: return typeof(ProtoCIDCtidKycDocumentUploadUserRes);
                case 1203: return typeof(ProtoCIDCtidKycDocumentUploadBrokerReq);
                case 1204: return typeof(ProtoCIDCtidKycDocumentUploadBrokerRes);
                case 1205: return typeof(ProtoCIDCtidKycDocumentUpdateReq);
                case 1206: return typeof(ProtoCIDCtidKycDocumentUpdateRes);
                case 1207: return typeof(ProtoCIDCtidKycDownloadDocumentReq);
                case 1208: return typeof(ProtoCIDCtidKycDownloadDocumentRes);
                case 1209: return typeof(ProtoCIDCtidKycDocumentDeleteReq);
                case 1210: return typeof(ProtoCIDCtidKycDocumentDeleteRes);
                case 1211: return typeof(ProtoCIDCtidKycSkipDocReq);
                case 1212: return typeof(ProtoCIDCtidKycSkipDocRes);
                // 2044 to 2047 are two pairs. Listed between them, 2051 resolves to a response
                // type with no request at 2050, which maps to a different response earlier. Since
                // lookup is by value, its position here changes nothing.
                case 2044: return typeof(ProtoCIDManagerUpdateUserCommentReq);
                case 2051: return typeof(ProtoCIDGuiSettingsRes);
                case 2045: return typeof(ProtoCIDManagerUpdateUserCommentRes);
                case 2046: return typeof(ProtoCIDManagerUserCommentListReq);
                case 2047: return typeof(ProtoCIDManagerUserCommentListRes);
                // 6000 and 6001 fill the start of the 6000 block, which the cases above begin at
                // 6002.
                case 6000: return typeof(ProtoCIDAttributeCtidReq);
                case 6001: return typeof(ProtoCIDAttributeCtidRes);
                // 1213 to 1216 are two pairs. 1217 and 1218 have no case and return null; the next
                // mapped number is the event at 1219.
                case 1213: return typeof(ProtoCIDChangeCtidProfileReq);
                case 1214: return typeof(ProtoCIDChangeCtidProfileRes);
                case 1215: return typeof(ProtoCIDSendMessageToBrokerReq);
                case 1216: return typeof(ProtoCIDSendMessageToBrokerRes);
                // The manager types at 2028 to 2035 sit next to the user-side types with similar
                // names. Each has its own numbers, so the two sides never share a case.
                case 2030: return typeof(ProtoCIDManagerSendMessageToUserReq);
                case 2031: return typeof(ProtoCIDManagerSendMessageToUserRes);
                case 1219: return typeof(ProtoCIDNewMessageEvent);
                case 1220: return typeof(ProtoCIDGetMessageHistoryReq);
                case 1221: return typeof(ProtoCIDGetMessageHistoryRes);
                case 2028: return typeof(ProtoCIDManagerGetMessageHistoryOfUserReq);
                case 2029: return typeof(ProtoCIDManagerGetMessageHistoryOfUserRes);
                case 6023: return typeof(ProtoCIDGetAccountHookReq);
                case 6024: return typeof(ProtoCIDGetAccountHookRes);
                case 6025: return typeof(ProtoCIDManagerGetCtidHookReq);
                case 6026: return typeof(ProtoCIDManagerGetCtidHookRes);
                case 1222: return typeof(ProtoCIDSetMessageReadReq);
                case 1223: return typeof(ProtoCIDSetMessageReadRes);
                case 2032: return typeof(ProtoCIDManagerSetMessageReadReq);
                case 2033: return typeof(ProtoCIDManagerSetMessageReadRes);
                case 2034: return typeof(ProtoCIDManagerCountUnreadMessageReq);
                case 2035: return typeof(ProtoCIDManagerCountUnreadMessageRes);
                case 2062: return typeof(ProtoCIDManagerMessagesInfoReq);
                case 2063: return typeof(ProtoCIDManagerMessagesInfoRes);
                case 6029: return typeof(ProtoCIDManagerMarketingLinkDeactivateReq);
                case 6030: return typeof(ProtoCIDManagerMarketingLinkDeactivateRes);
                // 6029 to 6033 close this part of the 6000 block with one pair and three events.
                // With these, every number from 6000 to 6033 has a case except 6005 and 6018.
                case 6031: return typeof(ProtoCIDMarketingLinkDeactivatedEvent);
                case 6032: return typeof(ProtoCIDAttributeCtidEvent);
                case 6033: return typeof(ProtoCIDManagerUserCommentEvent);
                // 1513 to 1516 are two pairs that fill part of the gap between 1511/1512 and
                // 1524/1525.
                case 1513: return typeof(ProtoCIDLogRecordListReq);
                case 1514: return typeof(ProtoCIDLogRecordListRes);
                case 1515: return typeof(ProtoCIDLogRecordByIdReq);
                case 1516: return typeof(ProtoCIDLogRecordByIdRes);
                // 1230 to 1252 are pairs except for the single event at 1248. From 1249 onward the
                // requests fall on odd numbers.
                case 1230: return typeof(ProtoCIDAllowedApplicationVersionReq);
                case 1231: return typeof(ProtoCIDAllowedApplicationVersionRes);
                case 1232: return typeof(ProtoCIDSendMarketingNewslettersReq);
                case 1233: return typeof(ProtoCIDSendMarketingNewslettersRes);
                case 1234: return typeof(ProtoCIDGetCalendarReq);
                case 1235: return typeof(ProtoCIDGetCalendarRes);
                case 1236: return typeof(ProtoCIDManagerUpdateGuiSettingsReq);
                case 1237: return typeof(ProtoCIDManagerUpdateGuiSettingsRes);
                case 1238: return typeof(ProtoCIDManagerGuiSettingsReq);
                case 1239: return typeof(ProtoCIDManagerGuiSettingsRes);
                case 1240: return typeof(ProtoCIDManagerCreateRegionGuiSettingsReq);
                case 1241: return typeof(ProtoCIDManagerCreateRegionGuiSettingsRes);
                case 1242: return typeof(ProtoCIDManagerUpdateRegionGuiSettingsReq);
                case 1243: return typeof(ProtoCIDManagerUpdateRegionGuiSettingsRes);
                case 1244: return typeof(ProtoCIDManagerDeleteRegionGuiSettingsReq);
                case 1245: return typeof(ProtoCIDManagerDeleteRegionGuiSettingsRes);
                case 1246: return typeof(ProtoCIDManagerRegionGuiSettingsListReq);
                case 1247: return typeof(ProtoCIDManagerRegionGuiSettingsListRes);
                case 1248: return typeof(ProtoCIDManagerRegionGuiSettingsEvent);
                // 6034 to 6037 and 6052 onward are mapped in the 6000 range. 6038 to 6051 have no
                // case, so they return null.
                case 6034: return typeof(ProtoCIDManagerGetcTIDRegionListReq);
                case 6035: return typeof(ProtoCIDManagerGetcTIDRegionListRes);
                case 6052: return typeof(ProtoCIDGetGuiSettingsReq);
                case 6053: return typeof(ProtoCIDGetGuiSettingsRes);
                case 6054: return typeof(ProtoCIDGuiSettingsVersionReq);
                case 6055: return typeof(ProtoCIDGuiSettingsVersionRes);
                case 2052: return typeof(ProtoCIDManagerGetEnvironmentsWithAccountsReq);
                case 2053: return typeof(ProtoCIDManagerGetEnvironmentsWithAccountsRes);
                case 1249: return typeof(ProtoCIDCreateTraderAccountReq);
                case 1250: return typeof(ProtoCIDCreateTraderAccountRes);
                case 6056: return typeof(ProtoCIDSetAgreementConfirmationReq);
                case 6057: return typeof(ProtoCIDSetAgreementConfirmationRes);
                case 6058: return typeof(ProtoCIDAgreementConfirmationListReq);
                case 6059: return typeof(ProtoCIDAgreementConfirmationListRes);
                case 2054: return typeof(ProtoCIDManagerReferralListReq);
                case 2055: return typeof(ProtoCIDManagerReferralListRes);
                case 2056: return typeof(ProtoCIDManagerUpdateReferralReq);
                case 2057: return typeof(ProtoCIDManagerUpdateReferralRes);
                case 1251: return typeof(ProtoCIDGetAutochartistReq);
                case 1252: return typeof(ProtoCIDGetAutochartistRes);
                case 2058: return typeof(ProtoCIDManagerOpenAPIAppListReq);
                case 2059: return typeof(ProtoCIDManagerOpenAPIAppListRes);
                // 1255 is an event, and 1253 and 1254 have no case. From 1255 upward, the numbers
                // continue without gaps for a long stretch.
                case 1255: return typeof(ProtoCIDUpdateGuiSettingsEvent);
                case 6036: return typeof(ProtoCIDManagerDeleteCtidReq);
                case 6037: return typeof(ProtoCIDManagerDeleteCtidRes);
                case 1256: return typeof(ProtoCIDGetTradingCentralReq);
                case 1257: return typeof(ProtoCIDGetTradingCentralRes);
                case 1258: return typeof(ProtoCIDGetDefaultGuiSettingsReq);
                case 1259: return typeof(ProtoCIDGetDefaultGuiSettingsRes);
                case 6060: return typeof(ProtoCIDManagerChangeUserRegionReq);
                case 6061: return typeof(ProtoCIDManagerChangeUserRegionRes);
                case 1260: return typeof(ProtoCIDChangeUserRegionEvent);
                case 1261: return typeof(ProtoCIDGetOneTimeDataTokenReq);
                case 1262: return typeof(ProtoCIDGetOneTimeDataTokenRes);
                case 6062: return typeof(ProtoCIDManagerUpdateReferralEvent);
                // 1265 to 1268 are two pairs that close the gap between 1263/1264, mapped earlier,
                // and the event at 1269.
                case 1265: return typeof(ProtoCIDManagerChangeCtidTraderAccountReq);
                case 1266: return typeof(ProtoCIDManagerChangeCtidTraderAccountRes);
                case 1267: return typeof(ProtoCIDHideCtidTraderAccountReq);
                case 1268: return typeof(ProtoCIDHideCtidTraderAccountRes);
                // 1517 to 1522 are user-side upload and download pairs, and 1523 is their event.
                // The manager variants use 6063 to 6068 and are interleaved here by topic.
                case 1517: return typeof(ProtoCIDStartFileUploadReq);
                case 1518: return typeof(ProtoCIDStartFileUploadRes);
                case 1519: return typeof(ProtoCIDFileUploadReq);
                case 1520: return typeof(ProtoCIDFileUploadRes);
                case 6063: return typeof(ProtoCIDManagerStartFileUploadReq);
                case 6064: return typeof(ProtoCIDManagerStartFileUploadRes);
                case 6065: return typeof(ProtoCIDManagerFileUploadReq);
                case 6066: return typeof(ProtoCIDManagerFileUploadRes);
                case 1521: return typeof(ProtoCIDFileDownloadReq);
                case 1522: return typeof(ProtoCIDFileDownloadRes);
                case 6067: return typeof(ProtoCIDManagerFileDownloadReq);
                case 6068: return typeof(ProtoCIDManagerFileDownloadRes);
                case 1523: return typeof(ProtoCIDFileDownloadContentEvent);
                case 6069: return typeof(ProtoCIDManagerDeleteChatHistoryReq);
                case 6070: return typeof(ProtoCIDManagerDeleteChatHistoryRes);
                case 6071: return typeof(ProtoCIDManagerDeleteMessageReq);
                case 6072: return typeof(ProtoCIDManagerDeleteMessageRes);
                case 1269: return typeof(ProtoCIDManagerMessageReadEvent);
                case 6073: return typeof(ProtoCIDResetCtidPasswordReq);
                case 6074: return typeof(ProtoCIDResetCtidPasswordRes);
                case 1270: return typeof(ProtoCIDGetFxStreetDataReq);
                case 1271: return typeof(ProtoCIDGetFxStreetDataRes);
                case 6075: return typeof(ProtoCIDManagerLightCtidReq);
                case 6076: return typeof(ProtoCIDManagerLightCtidRes);
                case 6077: return typeof(ProtoCIDManagerFullCtidReq);
                case 6078: return typeof(ProtoCIDManagerFullCtidRes);
                // 2062 to 2072 are all mapped. They are pairs except for the event at 2068, so
                // after it the requests land on odd numbers (2069 and 2071).
                case 2064: return typeof(ProtoCIDManagerCTIDNotificationsListReq);
                case 2065: return typeof(ProtoCIDManagerCTIDNotificationsListRes);
                case 2066: return typeof(ProtoCIDManagerTradeAccountNotificationsListReq);
                case 2067: return typeof(ProtoCIDManagerTradeAccountNotificationsListRes);
                case 2068: return typeof(ProtoCIDFullCtidEvent);
                case 1272: return typeof(ProtoCIDSetCtidTraderAccountNameReq);
                case 1273: return typeof(ProtoCIDSetCtidTraderAccountNameRes);
                case 1274: return typeof(ProtoCIDGetFXStreetNewsReq);
                case 1275: return typeof(ProtoCIDGetFXStreetNewsRes);
                case 1276: return typeof(ProtoCIDGetFXStreetNewsListReq);
                case 1277: return typeof(ProtoCIDGetFXStreetNewsListRes);
                case 1278: return typeof(ProtoCIDGetFXStreetNewsByIdReq);
                case 1279: return typeof(ProtoCIDGetFXStreetNewsByIdRes);
                case 1280: return typeof(ProtoCIDGetBbspReq);
                case 1281: return typeof(ProtoCIDGetBbspRes);
                case 2069: return typeof(ProtoCIDManagerGetCtidUserDataListReq);
                case 2070: return typeof(ProtoCIDManagerGetCtidUserDataListRes);
                case 2071: return typeof(ProtoCIDManagerSendBlotterMessageReq);
                case 2072: return typeof(ProtoCIDManagerSendBlotterMessageRes);
                // Every number from 6052 to 6090 has a case. 6091 does not, so it returns null,
                // and the run resumes at 6092 through 6097.
                case 6079: return typeof(ProtoCHShareAccountAccessReq);
                case 6080: return typeof(ProtoCHShareAccountAccessRes);
                case 6081: return typeof(ProtoCHRevokeSharedAccountAccessReq);
                case 6082: return typeof(ProtoCHRevokeSharedAccountAccessRes);
                case 6083: return typeof(ProtoCIDManagerSendPushReq);
                case 6084: return typeof(ProtoCIDManagerSendPushRes);
                case 6085: return typeof(ProtoCIDManagerGetShortBrokerTitleReq);
                case 6086: return typeof(ProtoCIDManagerGetShortBrokerTitleRes);
                case 6087: return typeof(ProtoCIDGetShortBrokerTitleReq);
                case 6088: return typeof(ProtoCIDGetShortBrokerTitleRes);
                case 6089: return typeof(ProtoCIDManagerChangeShortBrokerTitleReq);
                case 6090: return typeof(ProtoCIDManagerChangeShortBrokerTitleRes);
                case 6092: return typeof(ProtoCHManagerAWSCredentialsReq);
                case 6093: return typeof(ProtoCHManagerAWSCredentialsRes);
                // 1284 to 1301 mix pairs with events at 1288 and 1297. Each event moves the
                // request to the other parity: 1284 is a request, and so are 1289 and 1298.
                case 1284: return typeof(ProtoCIDBrokerOneTimeTokenAuthCtidReq);
                case 1285: return typeof(ProtoCIDBrokerOneTimeTokenAuthCtidRes);
                case 1286: return typeof(ProtoCIDBrokerTokenAuthCtidReq);
                case 1287: return typeof(ProtoCIDBrokerTokenAuthCtidRes);
                case 1288: return typeof(ProtoCIDInAppRulesChangedEvent);
                case 1289: return typeof(ProtoCIDGetInAppRibbonReq);
                case 1290: return typeof(ProtoCIDGetInAppRibbonRes);
                case 1291: return typeof(ProtoCIDBrokerOneTimeTokenForActionReq);
                case 1292: return typeof(ProtoCIDBrokerOneTimeTokenForActionRes);
                case 1293: return typeof(ProtoCIDGetBrokerPartnerIdReq);
                case 1294: return typeof(ProtoCIDGetBrokerPartnerIdRes);
                case 1295: return typeof(ProtoCIDGetBrokerNamesReq);
                case 1296: return typeof(ProtoCIDGetBrokerNamesRes);
                case 1297: return typeof(ProtoCIDNewBrokerNameEvent);
                case 1298: return typeof(ProtoCIDPartnerIdByNicknameReq);
                case 1299: return typeof(ProtoCIDPartnerIdByNicknameRes);
                case 1300: return typeof(ProtoCIDExchangeOneTimeRedirectTokenReq);
                case 1301: return typeof(ProtoCIDExchangeOneTimeRedirectTokenRes);
                // 6094 to 6097 are two pairs that end the mapped part of the 6000 range.
                case 6094: return typeof(ProtoCIDSessionDataReq);
                case 6095: return typeof(ProtoCIDSessionDataRes);
                case 6096: return typeof(ProtoCIDDropSessionDataReq);
                case 6097: return typeof(ProtoCIDDropSessionDataRes);
                // 1302 maps to a request type, and 1303 has no case, so a lookup of 1303 returns
                // null. With 1302, every number from 1255 to 1302 has a case.
                case 1302: return typeof(ProtoCIDUserLogoutReq);
                // 1526 to 1528 continue the 1500 range after 1525: one pair, then a request at
                // 1528 with no case at 1529.
                case 1526: return typeof(ProtoCIDv1UserPushTokenSubscribeReq);
                case 1527: return typeof(ProtoCIDv1UserPushTokenSubscribeRes);
                case 1528: return typeof(ProtoCIDv1SSOAuthenticateReq);
                // Any number not listed lands here, for example 0, 999 or uint.MaxValue. Returning
                // null instead of throwing leaves the handling of unknown payload numbers to the
                // caller. A new message type is only found once its number gets its own case
                // above.
                default: return null;
            }
        }
    }
}
