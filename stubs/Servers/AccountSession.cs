// Stand-in for the account server (CId, sub-protocol uproxy-hub-v1), one connection: session data, session id, GUI settings,
// geo-IP country, login by password or token (each noted in the user's feed, with the application and device that the session data named), profile changes, allowed application version, trading account list, trading tokens, price alerts (with their update events), alert settings and margin-call levels,
// market sentiment (the buying share of all open positions in the symbol, sent on subscribing),
// hub cloud objects (watchlists; each change also sent as its create, update or remove event), the activity feed's filter,
// its items and the economic calendar (NewsFeed), Trading Central signals (TradingSignals),
// the chat with the broker (history pages, the trader's messages), copy trading (CopyTrading answers; an empty plant status list), algorithms and partners (Social), referrals of known traders.
// Chart store requests (charts and workspaces) go to the user's ChartStore.
using Core.Protobuf.Blotter;
using Core.Protobuf.CId.Messages;
using Core.Protobuf.Common;
using JM = Core.Protobuf.JavaMirror.Messages;

namespace Servers;

public sealed partial class AccountSession(World world, ProtoChannel channel)
{
	public const string Protocol = "uproxy-hub-v1";
	private readonly string _sessionId = World.NewToken();
	private User _user;
	/// <summary>The application, device and address that the connection's session data named.</summary>
	private ProtoCIDSessionDataReq _sessionData;

	public ProtoChannel Channel { get; } = channel;
	public User User => _user;

	public void Handle(ProtoMessage message)
	{
		var id = message.ClientMsgId;
		if ((ProtoPayloadType)message.PayloadType == ProtoPayloadType.EvtHeartbeat) return;
		lock (world.Gate)
		{
			switch ((ProtoCHPayloadType)message.PayloadType)
			{
				case ProtoCHPayloadType.CID_SESSION_DATA_REQ:
					_sessionData = ProtoChannel.Read<ProtoCIDSessionDataReq>(message);
					Channel.Post(new ProtoCIDSessionDataRes(), id);
					return;
				case ProtoCHPayloadType.CID_DROP_SESSION_DATA_REQ:
					Channel.Post(new ProtoCIDDropSessionDataRes(), id);
					return;
				case ProtoCHPayloadType.CH_GET_SESSION_ID_REQ:
					Channel.Post(new ProtoCHGetSessionIdRes { SessionId = _sessionId }, id);
					return;
				case ProtoCHPayloadType.CID_ALLOWED_APPLICATION_VERSION_REQ:
					ProtoChannel.Read<ProtoCIDAllowedApplicationVersionReq>(message);
					Channel.Post(new ProtoCIDAllowedApplicationVersionRes { ApplicationVersion = world.MinimumAppVersion }, id);
					return;
				case ProtoCHPayloadType.CID_UNAUTHORIZED_CLIENT_SUBSCRIBE_PUSH_TOKEN_REQ:
					Console.WriteLine($"Push token of a device not signed in: {ProtoChannel.Read<ProtoCIDUnauthorizedClientSubscribePushTokenReq>(message).RegistrationToken}");
					Channel.Post(new ProtoCIDUnauthorizedClientSubscribePushTokenRes(), id);
					return;
				case ProtoCHPayloadType.CID_V1_USER_PUSH_TOKEN_SUBSCRIBE_REQ when _user != null:
					Console.WriteLine($"Push token of {_user.Email}: {ProtoChannel.Read<ProtoCIDv1UserPushTokenSubscribeReq>(message).RegistrationToken}");
					Channel.Post(new ProtoCIDv1UserPushTokenSubscribeRes(), id);
					return;
				case ProtoCHPayloadType.CID_GUI_SETTINGS_VERSION_REQ:
					ProtoChannel.Read<ProtoCIDGuiSettingsVersionReq>(message);
					Channel.Post(new ProtoCIDGuiSettingsVersionRes { CurrentVersion = world.GuiSettingsVersion }, id);
					return;
				case ProtoCHPayloadType.CID_GET_GUI_SETTINGS_REQ:
					ProtoChannel.Read<ProtoCIDGetGuiSettingsReq>(message);
					Channel.Post(new ProtoCIDGetGuiSettingsRes { Settings = world.GuiSettings, CurrentVersion = world.GuiSettingsVersion }, id);
					return;
				case ProtoCHPayloadType.CH_GEO_IP_COUNTRY_REQ:
					// The stand-ins run on a private network: no address has a country.
					Channel.Post(new ProtoCHGeoIpCountryRes(), id);
					return;
				case ProtoCHPayloadType.CH_AUTH_CTID_REQ:
					var login = ProtoChannel.Read<ProtoCHAuthCtidReq>(message);
					var user = world.Users.FirstOrDefault(u => u.Matches(login.Login ?? ""));
					if (user == null) Channel.Post(new ProtoErrorRes { ErrorCode = "CH_CTID_NOT_FOUND", Description = "No such account id" }, id);
					else if (!user.Accepts(login.Password ?? "")) Channel.Post(new ProtoErrorRes { ErrorCode = "CH_PASSWORD_INVALID", Description = "Wrong password" }, id);
					else
					{
						var token = SignIn(user);
						Channel.Post(new ProtoCHAuthCtidRes { UserId = user.Id, AuthToken = token, Email = user.Email, Nickname = user.Nickname, Profile = Profile(user, token) }, id);
					}
					return;
				case ProtoCHPayloadType.CH_CTID_TOKEN_AUTH_REQ:
					var tokenLogin = ProtoChannel.Read<ProtoCHCtidTokenAuthReq>(message);
					if (tokenLogin.AuthToken == null || !world.UserTokens.TryGetValue(tokenLogin.AuthToken, out var known))
						Channel.Post(new ProtoErrorRes { ErrorCode = "CH_ACCESS_DENIED", Description = "Unknown or revoked token" }, id);
					else
					{
						_user = known;
						world.News.SignedIn(known, _sessionData);
						Channel.Post(new ProtoCHCtidTokenAuthRes { UserId = known.Id, AuthToken = tokenLogin.AuthToken, Email = known.Email, Nickname = known.Nickname, Profile = Profile(known, tokenLogin.AuthToken) }, id);
					}
					return;
			}
			if (HandleAccountLifecycle(message, id)) return;
			if (_user == null)
			{
				Channel.Post(new ProtoErrorRes { ErrorCode = "CH_ACCESS_DENIED", Description = "Log in first" }, id);
				return;
			}
			HandleAuthorized(message, id);
		}
	}

	/// <summary>A password login: a new token that later connections may log in with.</summary>
	private string SignIn(User user)
	{
		var token = World.NewToken();
		world.UserTokens[token] = user;
		world.SaveTokens();
		_user = user;
		world.News.SignedIn(user, _sessionData);
		return token;
	}

#pragma warning disable CS0612 // Leverage is obsolete in the message but still read by the app.
	public ProtoCHCtidTraderAccount ToProto(TraderAccount a) => CopyTrading.MarkSubaccount(a, new()
	{
		CtidTraderAccountId = a.CtidTraderAccountId, PlantId = a.Environment, TraderLogin = a.Login, Live = a.Live, BrokerName = a.BrokerName,
		BrokerTitle = a.BrokerName, ShortBrokerTitle = a.BrokerName, DepositCurrency = a.DepositAsset.Name, TraderRegistrationTimestamp = a.Registered,
		UtcCreateTimestamp = a.Registered, Leverage = a.Leverage, LeverageInCents = a.Leverage * 100, Balance = a.Balance, MoneyDigits = TraderAccount.MoneyDigits,
		DepositCurrencyDigits = (uint)a.DepositAsset.Digits, Online = true, GroupEnabled = true, IsHidden = a.Hidden, UserId = a.UserId, TraderId = a.TraderId,
		AccountName = a.Name, Environment = a.Environment, TraderAccountType = ProtoCHTraderAccountType.HEDGED, OwnerNickname = world.Users.Find(u => u.Id == a.UserId)?.Nickname, SharedWith = a.SharedWith,
		AccountStatus = ProtoCHCtidTraderAccountStatus.CTID_TRADER_ACCOUNT_STATUS_ACTIVE, TraderToken = IssueTradingToken(a),
		AccountAccessRights = a.CloseOnly ? ProtoCHTraderAccountAccessRights.CLOSE_ONLY : ProtoCHTraderAccountAccessRights.FULL_ACCESS,
	});

	/// <summary>A token that logs in to the account on the trading server.</summary>
	private string IssueTradingToken(TraderAccount account)
	{
		var token = World.NewToken();
		world.TradingTokens[token] = account;
		return token;
	}
#pragma warning restore CS0612

	private void HandleAuthorized(ProtoMessage message, string id)
	{
		switch ((ProtoCHPayloadType)message.PayloadType)
		{
			case ProtoCHPayloadType.CH_CTID_TRADER_ACCOUNT_LIST_REQ:
				var accounts = new ProtoCHCtidTraderAccountListRes();
				accounts.CtidTraderAccount.AddRange(_user.Accounts.Select(ToProto));
				Channel.Post(accounts, id);
				break;
			case ProtoCHPayloadType.CH_GET_TRADER_ACCOUNT_AUTH_TOKEN_REQ:
				var tokenRequest = ProtoChannel.Read<ProtoCHGetTraderAccountAuthTokenReq>(message);
				if (!OwnAccount(tokenRequest.CtidTraderAccountId, id)) return;
				Channel.Post(new ProtoCHGetTraderAccountAuthTokenRes { AuthToken = IssueTradingToken(world.FindAccount(tokenRequest.CtidTraderAccountId)) }, id);
				break;
			case ProtoCHPayloadType.CID_CREATE_REFERRAL_REQ:
				// A referral names the trader who referred the signed-in user: known traders only.
				var referral = ProtoChannel.Read<ProtoCIDCreateReferralReq>(message);
				var referrer = world.Users.SelectMany(u => u.Accounts).FirstOrDefault(a => a.TraderId == referral.TraderId && a.Environment == referral.PlantId);
				if (referrer == null)
				{
					Console.WriteLine($"Referral of {_user.Email} refused: no trader {referral.TraderId} on {referral.PlantId}");
					Channel.Post(new ProtoErrorRes { ErrorCode = "CID_REFERRAL_TRADER_NOT_FOUND", Description = "No such referring trader" }, id);
					return;
				}
				Console.WriteLine($"Referral of {_user.Email}: trader {referral.TraderId} on {referral.PlantId} (account {referrer.Login}, {referral.IbEnvironmentName})");
				Channel.Post(new ProtoCIDCreateReferralRes(), id);
				break;
			case ProtoCHPayloadType.CID_USER_LOGOUT_REQ:
				var logout = ProtoChannel.Read<ProtoCIDUserLogoutReq>(message);
				if (logout.AuthToken != null) world.UserTokens.Remove(logout.AuthToken);
				world.SaveTokens();
				_user = null;
				// The request has no answer type: the server ends the session by closing the connection.
				Channel.Close();
				break;
			case ProtoCHPayloadType.CH_CRUD_PRICE_ALERT_REQ:
				var crud = ProtoChannel.Read<ProtoCHCrudPriceAlertReq>(message);
				if (!OwnAccount(crud.CtidTraderAccountId, id)) return;
				var alert = crud.PriceAlert ?? throw new ArgumentException("No price alert in the request");
				var existing = _user.PriceAlerts.FirstOrDefault(a => a.Id == alert.Id);
				switch (crud.Action)
				{
					case ProtoCHNotificationSubscriptionUpdateAction.NOTIFICATION_SUBSCRIPTION_CREATED:
						alert.Id = world.NextId();
						alert.CtidTraderAccountId = crud.CtidTraderAccountId;
						_user.PriceAlerts.Add(alert);
						break;
					case ProtoCHNotificationSubscriptionUpdateAction.NOTIFICATION_SUBSCRIPTION_UPDATED when existing != null:
						alert.CtidTraderAccountId = existing.CtidTraderAccountId;
						_user.PriceAlerts[_user.PriceAlerts.IndexOf(existing)] = alert;
						break;
					case ProtoCHNotificationSubscriptionUpdateAction.NOTIFICATION_SUBSCRIPTION_REMOVED when existing != null:
						_user.PriceAlerts.Remove(alert = existing);
						break;
					default:
						Channel.Post(new ProtoErrorRes { ErrorCode = "CH_NOTIFICATION_NOT_FOUND", Description = $"Price alert {alert.Id} not found" }, id);
						return;
				}
				Channel.Post(new ProtoCHCrudPriceAlertRes { PriceAlert = alert }, id);
				world.PublishAlert(_user, alert, crud.Action);
				break;
			case ProtoCHPayloadType.CH_NOTIFICATIONS_LIST_REQ:
				var list = ProtoChannel.Read<ProtoCHNotificationsListReq>(message);
				if (!OwnAccount(list.CtidTraderAccountId, id)) return;
				var notifications = new ProtoCHNotificationsListRes();
				notifications.PriceAlert.AddRange(_user.PriceAlerts.Where(a => a.CtidTraderAccountId == list.CtidTraderAccountId));
				notifications.Notification.AddRange(_user.Notifications.Where(n => n.CtidTraderAccountId == list.CtidTraderAccountId));
				notifications.MarginCall.AddRange(_user.MarginCalls.Where(m => m.CtidTraderAccountId == list.CtidTraderAccountId));
				Channel.Post(notifications, id);
				break;
			case ProtoCHPayloadType.CID_SET_CTID_TRADER_ACCOUNT_NAME_REQ:
				var rename = ProtoChannel.Read<ProtoCIDSetCtidTraderAccountNameReq>(message);
				if (!OwnAccount(rename.CtidTraderAccountId, id)) return;
				_user.Accounts.First(a => a.CtidTraderAccountId == rename.CtidTraderAccountId).Name = rename.AccountName;
				Channel.Post(new ProtoCIDSetCtidTraderAccountNameRes(), id);
				break;
			case ProtoCHPayloadType.CID_HIDE_CTID_TRADER_ACCOUNT_REQ:
				var hide = ProtoChannel.Read<ProtoCIDHideCtidTraderAccountReq>(message);
				if (!OwnAccount(hide.CtidTraderAccountId, id)) return;
				_user.Accounts.First(a => a.CtidTraderAccountId == hide.CtidTraderAccountId).Hidden = hide.IsHidden;
				Channel.Post(new ProtoCIDHideCtidTraderAccountRes(), id);
				break;
			case ProtoCHPayloadType.CID_CHANGE_CTID_PROFILE_REQ:
				var change = ProtoChannel.Read<ProtoCIDChangeCtidProfileReq>(message);
				if (change.PreferredLanguage != null) _user.PreferredLanguage = change.PreferredLanguage;
				if (change.TimezoneShift != null) _user.TimezoneShift = change.TimezoneShift;
				Channel.Post(new ProtoCIDChangeCtidProfileRes(), id);
				break;
			case ProtoCHPayloadType.CH_UPDATE_NOTIFICATION_REQ:
				var updateRequest = ProtoChannel.Read<ProtoCHUpdateNotificationReq>(message);
				var update = updateRequest.Notification ?? throw new ArgumentException("No notification in the request");
				update.CtidTraderAccountId = updateRequest.CtidTraderAccountId;
				var index = _user.Notifications.FindIndex(n => n.Id == update.Id && n.CtidTraderAccountId == update.CtidTraderAccountId);
				if (index < 0)
				{
					Channel.Post(new ProtoErrorRes { ErrorCode = "CH_NOTIFICATION_NOT_FOUND", Description = $"Notification {update.Id} not found" }, id);
					return;
				}
				update.UtcLastUpdateTimestamp = World.Now;
				_user.Notifications[index] = update;
				Channel.Post(new ProtoCHUpdateNotificationRes(), id);
				world.PublishToUser(_user, new ProtoCHNotificationUpdateEvent { CtidTraderAccountId = update.CtidTraderAccountId, Notification = update });
				break;
			case ProtoCHPayloadType.CH_CRUD_MARGIN_CALL_REQ:
				var marginCallRequest = ProtoChannel.Read<ProtoCHMarginCallUpdateReq>(message);
				if (!OwnAccount(marginCallRequest.CtidTraderAccountId, id)) return;
				var marginCall = marginCallRequest.MarginCall ?? throw new ArgumentException("No margin call in the request");
				marginCall.CtidTraderAccountId = marginCallRequest.CtidTraderAccountId;
				marginCall.UtcLastUpdateTimestamp = World.Now;
				_user.MarginCalls.RemoveAll(m => m.CtidTraderAccountId == marginCall.CtidTraderAccountId && m.MarginCallType == marginCall.MarginCallType);
				_user.MarginCalls.Add(marginCall);
				Channel.Post(new ProtoCHMarginCallUpdateRes(), id);
				world.PublishToUser(_user, new ProtoCHMarginCallUpdateEvent { CtidTraderAccountId = marginCall.CtidTraderAccountId, MarginCall = marginCall });
				break;
			case ProtoCHPayloadType.CH_SUBSCRIBE_MARKET_SENTIMENT_REQ:
				var sentiment = ProtoChannel.Read<ProtoCHSubscribeMarketSentimentReq>(message);
				Channel.PostEmpty((uint)ProtoCHPayloadType.CH_SUBSCRIBE_MARKET_SENTIMENT_RES, id);
				Channel.Post(new ProtoCHMarketSentimentEvent { SymbolName = sentiment.SymbolName, BuySentiment = world.BuySentiment(sentiment.SymbolName) });
				break;
			case ProtoCHPayloadType.CH_UNSUBSCRIBE_MARKET_SENTIMENT_REQ:
				Channel.PostEmpty((uint)ProtoCHPayloadType.CH_UNSUBSCRIBE_MARKET_SENTIMENT_RES, id);
				break;
			case ProtoCHPayloadType.CH_HUB_CLOUD_GET_ALL_REQ:
				var getAll = ProtoChannel.Read<ProtoHubCloudGetAllReq>(message);
				var all = new ProtoHubCloudGetAllRes { Status = ProtoHubCloudOperationStatus.Success };
				all.Item.AddRange(_user.CloudObjects.Where(o => o.Item.Type == getAll.Type).Select(o => o.Item));
				Channel.Post(all, id);
				break;
			case ProtoCHPayloadType.CH_HUB_CLOUD_SEARCH_REQ:
				var search = ProtoChannel.Read<ProtoHubCloudSearchReq>(message);
				var found = new ProtoHubCloudSearchRes { Status = ProtoHubCloudOperationStatus.Success };
				found.ResultItem.AddRange(_user.CloudObjects.Where(o => o.Item.Type == search.Type
					&& search.Filter.All(f => o.Index.Any(i => i.IndexName == f.IndexName && i.IndexValue == f.IndexValue))).Select(o => o.Item));
				Channel.Post(found, id);
				break;
			case ProtoCHPayloadType.CH_HUB_CLOUD_CREATE_REQ:
				var create = ProtoChannel.Read<ProtoHubCloudCreateReq>(message);
				if (_user.CloudObjects.Any(o => o.Item.Type == create.Type && o.Item.Key == create.Key))
				{
					Channel.Post(new ProtoHubCloudCreateRes { Status = ProtoHubCloudOperationStatus.ProtoHubCloudOperationStatusVersionConflict }, id);
					return;
				}
				var created = new ProtoHubCloudObject { Key = create.Key, Version = 1, Data = create.Data, Type = create.Type };
				_user.CloudObjects.Add((created, create.Index.ToList()));
				Channel.Post(new ProtoHubCloudCreateRes { Status = ProtoHubCloudOperationStatus.Success, Key = created.Key, Version = created.Version }, id);
				world.Publish(_user, new ProtoHubCloudCreateEvent { Type = created.Type, Key = created.Key, Version = created.Version, Data = created.Data });
				break;
			case ProtoCHPayloadType.CH_HUB_CLOUD_UPDATE_REQ:
				var cloudUpdate = ProtoChannel.Read<ProtoHubCloudUpdateReq>(message);
				var toUpdate = _user.CloudObjects.FindIndex(o => o.Item.Type == cloudUpdate.Type && o.Item.Key == cloudUpdate.Key);
				if (toUpdate < 0 || _user.CloudObjects[toUpdate].Item.Version != cloudUpdate.Version)
				{
					Channel.Post(new ProtoHubCloudUpdateRes { Status = toUpdate < 0 ? ProtoHubCloudOperationStatus.ProtoHubCloudOperationStatusNotFound
						: ProtoHubCloudOperationStatus.ProtoHubCloudOperationStatusVersionConflict }, id);
					return;
				}
				var updated = new ProtoHubCloudObject { Key = cloudUpdate.Key, Version = cloudUpdate.Version + 1, Data = cloudUpdate.Data, Type = cloudUpdate.Type };
				_user.CloudObjects[toUpdate] = (updated, cloudUpdate.Index.ToList());
				Channel.Post(new ProtoHubCloudUpdateRes { Status = ProtoHubCloudOperationStatus.Success, Key = updated.Key, Version = updated.Version }, id);
				world.Publish(_user, new ProtoHubCloudUpdateEvent { Type = updated.Type, Key = updated.Key, Version = updated.Version, Data = updated.Data });
				break;
			case ProtoCHPayloadType.CH_HUB_CLOUD_REMOVE_REQ:
				var remove = ProtoChannel.Read<ProtoHubCloudRemoveReq>(message);
				var gone = _user.CloudObjects.FirstOrDefault(o => o.Item.Type == remove.Type && o.Item.Key == remove.Key
					&& (!remove.ShouldSerializeVersion() || o.Item.Version == remove.Version)).Item;
				_user.CloudObjects.RemoveAll(o => o.Item == gone);
				Channel.Post(new ProtoHubCloudRemoveRes { Status = gone != null ? ProtoHubCloudOperationStatus.Success : ProtoHubCloudOperationStatus.ProtoHubCloudOperationStatusNotFound }, id);
				if (gone != null) world.Publish(_user, new ProtoHubCloudRemoveEvent { Type = gone.Type, Key = gone.Key, LastVersion = gone.Version });
				break;
			case ProtoCHPayloadType.CID_BLOTTER_FILTER_GET_REQ:
				ProtoChannel.Read<ProtoBlotterFilterGetReq>(message);
				Channel.Post(new ProtoBlotterFilterGetRes { Filter = NewsFeed.FilterOf(_user) }, id);
				break;
			case ProtoCHPayloadType.CID_BLOTTER_FILTER_UPDATE_REQ:
				_user.BlotterFilter = ProtoChannel.Read<ProtoBlotterFilterUpdateReq>(message).Filter ?? throw new ArgumentException("No filter in the request");
				Channel.Post(new ProtoBlotterFilterUpdateRes(), id);
				break;
			case ProtoCHPayloadType.CID_BLOTTER_ITEM_LIST_REQ:
				Channel.Post(world.News.Page(ProtoChannel.Read<ProtoBlotterItemListReq>(message), _user, world.Market, World.Now), id);
				break;
			case ProtoCHPayloadType.CID_GET_TRADING_CENTRAL_REQ:
				Channel.Post(TradingSignals.Answer(world.Market, ProtoChannel.Read<ProtoCIDGetTradingCentralReq>(message), World.Now), id);
				break;
			case ProtoCHPayloadType.CID_GET_CALENDAR_REQ:
				Channel.Post(world.News.Calendar(ProtoChannel.Read<ProtoCIDGetCalendarReq>(message)), id);
				break;
			case ProtoCHPayloadType.CID_GET_MESSAGE_HISTORY_REQ:
				var history = ProtoChannel.Read<ProtoCIDGetMessageHistoryReq>(message);
				IEnumerable<ProtoCIDMessage> page = _user.ChatMessages.Where(m => (history.BeforeMessageId == null || m.MessageId < history.BeforeMessageId)
					&& (history.AfterMessageId == null || m.MessageId > history.AfterMessageId));
				if (history.MaxRows is int maxRows) page = page.TakeLast(maxRows);
				var historyRes = new ProtoCIDGetMessageHistoryRes();
				historyRes.Message.AddRange(page);
				Channel.Post(historyRes, id);
				break;
			case ProtoCHPayloadType.CID_SEND_MESSAGE_TO_BROKER_REQ:
				var send = ProtoChannel.Read<ProtoCIDSendMessageToBrokerReq>(message);
				var sent = new ProtoCIDMessage { MessageId = world.NextId(), Text = send.Text ?? "", FromBroker = false, UtcCreateTimestamp = World.Now };
				if (send.AttachmentName != null)
					sent.Attachment = new ProtoCIDMessageAttachment { Id = world.NextId(), Name = send.AttachmentName, Size = send.AttachmentData?.Length ?? 0 };
				_user.ChatMessages.Add(sent);
				Channel.Post(new ProtoCIDSendMessageToBrokerRes { Message = sent }, id);
				Channel.Post(new ProtoCIDNewMessageEvent { Message = sent });
				// The broker's desk acknowledges each message.
				var answer = new ProtoCIDMessage { MessageId = world.NextId(), Text = $"We have received your message ({sent.Text}) and will answer it shortly.", FromBroker = true, UtcCreateTimestamp = World.Now };
				_user.ChatMessages.Add(answer);
				Channel.Post(new ProtoCIDNewMessageEvent { Message = answer });
				break;
			default:
				if (_user.Charts.Handle(message, Channel, id) || world.Copy.Handle(this, _user, message, id) || world.Social.Handle(this, _user, message, id)) break;
				Console.WriteLine($"[{Channel.Name}] no handler for payload type {message.PayloadType}");
				Channel.Post(new ProtoErrorRes { ErrorCode = "CH_ACCESS_DENIED", Description = $"Payload type {message.PayloadType} is not served by the stand-in" }, id);
				break;
		}
	}

	private bool OwnAccount(long ctidTraderAccountId, string id)
	{
		if (_user.Accounts.Any(a => a.CtidTraderAccountId == ctidTraderAccountId)) return true;
		Channel.Post(new ProtoErrorRes { ErrorCode = "CH_CTID_TRADER_ACCOUNT_NOT_FOUND", Description = $"Account {ctidTraderAccountId} not found" }, id);
		return false;
	}
}
