// Stand-in for the copy-trading part of the account server: the strategies that providers offer (seeded; a provider may stop one, --stop-strategy), their search
// (filters, sorting, paging), lookup, positions and deals (the seed's trades), returns over time; the plants' statuses (all full),
// available funds and conversion rates; the users' followers with their equity, return, positions and deals. A follower is a sub-account
// of one of the user's accounts: starting to copy moves the invested amount from that account to the sub-account,
// adding funds moves more, removing funds and stopping move it back; the strategy's followers and investor funds follow. A follower's
// creation, restart and stop go into the user's feed (NewsFeed).
// Each user's favourite strategies are kept in the order marked; a mark or unmark is told to all the user's sessions (--mark-favorite
// marks one as if on another device).
// The money a follower receives opens the strategy's open positions in its sub-account, scaled to it; removing funds closes
// the share they held, stopping closes them all; a follower whose equity falls to its equity stop loss is stopped (and the event sent).
// A follower's statements-by-e-mail switch is kept; with a token file, each user's followers are kept beside it for a restarted stand-in.
using Core.Protobuf.CId.Messages;
using Core.Protobuf.Common;
using Core.Protobuf.Server.Common;
using JM = Core.Protobuf.JavaMirror.Messages;

namespace Servers;

public sealed class SeedStrategy
{
	public string Name { get; set; }
	public string Provider { get; set; }
	public bool Live { get; set; }
	/// <summary>All-time return in percent.</summary>
	public double Roi { get; set; }
	public JM.ProtoJMRiskProfile Risk { get; set; } = JM.ProtoJMRiskProfile.MODERATE;
	/// <summary>Performance and management fees in percent, volume fee in USD per million.</summary>
	public double PerformanceFee { get; set; }
	public double ManagementFee { get; set; }
	public double VolumeFee { get; set; }
	public int Followers { get; set; }
	public double Balance { get; set; } = 10000;
	public double InvestorFunds { get; set; }
	public double MinInvestment { get; set; } = 100;
	public int AgeDays { get; set; } = 365;
	public string Description { get; set; } = "";
	/// <summary>The strategy's open positions and earlier closed trades (AccountHistorySeed.cs makes them, as for an account).</summary>
	public List<SeedTrade> Positions { get; set; } = [];
	public List<SeedTrade> ClosedTrades { get; set; } = [];
}

public sealed class CopyTrading
{
	private readonly World _world;
	private readonly List<JM.ProtoJMStrategyProvider> _strategies = [];
	private readonly Dictionary<User, List<JM.ProtoJMFollower>> _followers = [];
	/// <summary>The funds invested in each follower sub-account (by login), in cents: what was added less what was removed.</summary>
	private readonly Dictionary<long, long> _invested = [];
	/// <summary>Each strategy's trading account (by strategy id), which holds its positions and deals.</summary>
	private readonly Dictionary<long, TraderAccount> _accounts = [];
	/// <summary>A follower sub-account's copy of a strategy position: (sub-account login, strategy position id) to the copy's id.</summary>
	private readonly Dictionary<(long, long), long> _copies = [];
	/// <summary>Each user's favourite strategies (their ids), in the order marked.</summary>
	private readonly Dictionary<User, List<long>> _favorites = [];

	public CopyTrading(World world, IEnumerable<SeedStrategy> seeds)
	{
		_world = world;
		foreach (var s in seeds)
		{
			var created = World.Now - s.AgeDays * 86_400_000L;
			var strategy = new JM.ProtoJMStrategyProvider
			{
				StrategyProviderId = world.NextId(), TraderLogin = 4_000_000 + world.NextId(), StrategyProviderName = s.Name, UserNickname = s.Provider,
				Live = s.Live, Environment = s.Live ? "live" : "demo", PlantId = s.Live ? "live" : "demo", DepositCurrency = "USD", DepositCurrencyDigits = 2, MoneyDigits = 2,
				UtcCreateTimestamp = created, TraderRegistrationTimestamp = created, LastDealTimestamp = World.Now - 3_600_000, LeverageInCents = 10_000,
				Balance = Cents(s.Balance), MirroringFundsInUsd = Cents(s.InvestorFunds), MinInvestment = Cents(s.MinInvestment), LiveFollowersCount = s.Followers,
				CommissionRate = (int)Math.Round(s.VolumeFee * 100), ManagementFee = (int)Math.Round(s.ManagementFee * 100), PerformanceFee = (int)Math.Round(s.PerformanceFee * 100),
				ProviderAllTimeTWRoi = Cents(s.Roi), RiskProfile = s.Risk, Description = s.Description, Status = JM.ProtoJMProviderStatus.PROVIDER_STARTED,
				PrivacySettings = JM.ProtoJMPrivacySettings.NO_LIMITS, Rank = _strategies.Count + 1,
			};
			strategy.PeriodTWRoi.Add(new JM.ProtoJMPeriodTWRoi { TimeFrameRoi = JM.ProtoTimeFrameRoi.All, Roi = Cents(s.Roi) });
			_strategies.Add(strategy);
			var account = _accounts[strategy.StrategyProviderId] = new TraderAccount
			{
				Login = strategy.TraderLogin, Live = s.Live, DepositAsset = world.Market.Asset("USD"), InitialBalance = strategy.Balance,
			};
			account.ChangeBalance(world, strategy.Balance, created);
			AccountHistorySeed.Apply(world, account, new SeedAccount { Positions = s.Positions, ClosedTrades = s.ClosedTrades });
		}
	}

	/// <summary>The provider stops a strategy: searches no longer find it, and every user's account sessions are told (its followers keep
	/// their copies).</summary>
	public void StopStrategy(string name)
	{
		if (_strategies.Find(s => s.StrategyProviderName == name) is not { } strategy) return;
		strategy.Status = JM.ProtoJMProviderStatus.PROVIDER_STOPPED;
		foreach (var user in _world.Users)
			_world.PublishToUser(user, new JM.ProtoJMProviderEvent { Action = JM.ProtoCHStrategyProviderUpdateAction.UpdateAction, StrategyProvider = strategy });
	}

	/// <summary>Marks a strategy a favourite of every user, as done elsewhere (another device): their sessions get the marked event.</summary>
	public void MarkFavorite(string name)
	{
		if (_strategies.Find(s => s.StrategyProviderName == name) is not { } strategy) return;
		foreach (var user in _world.Users)
			SetFavorite(user, strategy.StrategyProviderId, true);
	}

	private void SetFavorite(User user, long strategyId, bool favorite)
	{
		var favorites = _favorites.TryGetValue(user, out var list) ? list : _favorites[user] = [];
		favorites.Remove(strategyId);
		if (favorite) favorites.Add(strategyId);
		_world.PublishToUser(user, favorite ? new JM.ProtoJMFavoriteStrategyProviderMarkedEvent { StrategyProviderId = strategyId }
			: new JM.ProtoJMFavoriteStrategyProviderUnmarkedEvent { StrategyProviderId = strategyId });
	}

	private static long Cents(double value) => (long)Math.Round(value * 100);

	private static bool In(JM.ProtoLongRange range, long value) =>
		range == null || ((!range.ShouldSerializeFrom() || value >= range.From) && (!range.ShouldSerializeTo() || value <= range.To));

	private static bool In(JM.ProtoIntRange range, long value) =>
		range == null || ((!range.ShouldSerializeFrom() || value >= range.From) && (!range.ShouldSerializeTo() || value <= range.To));

	private IEnumerable<JM.ProtoJMStrategyProvider> Search(JM.ProtoJMStrategyProviderSearchReq r)
	{
		var found = _strategies.Where(s => s.Status == JM.ProtoJMProviderStatus.PROVIDER_STARTED
			&& (r.StrategyProviderName == null || s.StrategyProviderName.Contains(r.StrategyProviderName, StringComparison.OrdinalIgnoreCase))
			&& (!r.ShouldSerializeLive() || s.Live == r.Live)
			&& (!r.ShouldSerializeLastDealTimestamp() || s.LastDealTimestamp >= r.LastDealTimestamp)
			&& (!r.ShouldSerializeToTimestamp() || s.UtcCreateTimestamp <= r.ToTimestamp)
			&& In(r.Roi, s.ProviderAllTimeTWRoi) && In(r.FollowersAmount, s.LiveFollowersCount) && In(r.FundsInManagement, s.MirroringFundsInUsd / 100)
			&& In(r.CommissionRate, s.CommissionRate) && In(r.ManagementFee, s.ManagementFee) && In(r.PerformanceFee, s.PerformanceFee));
		// Every sorting is best first: the highest return, most followers or most investor funds; rank 1 is the best rank.
		found = r.SearchSortingType switch
		{
			JM.ProtoJMSearchSortingType.StrategyProviderSearchSortByFollowersAsc or JM.ProtoJMSearchSortingType.StrategyProviderSearchSortByFollowersDesc => found.OrderByDescending(s => s.LiveFollowersCount),
			JM.ProtoJMSearchSortingType.StrategyProviderSearchSortByFundsInManagementAsc or JM.ProtoJMSearchSortingType.StrategyProviderSearchSortByFundsInManagementDesc => found.OrderByDescending(s => s.MirroringFundsInUsd),
			JM.ProtoJMSearchSortingType.StrategyProviderSearchSortByProfitabilityAsc or JM.ProtoJMSearchSortingType.StrategyProviderSearchSortByProfitabilityDesc => found.OrderBy(s => s.Rank),
			_ => found.OrderByDescending(s => s.ProviderAllTimeTWRoi),
		};
		return found.Skip(r.Skip).Take(r.ShouldSerializeLimit() ? r.Limit : int.MaxValue);
	}

	/// <summary>Answers the copy-trading requests (the user's followers are kept after each); false for a message of another kind.</summary>
	public bool Handle(AccountSession session, User user, ProtoMessage message, string id)
	{
		var handled = HandleRequest(session, user, message, id);
		if (handled) Keep(user);
		return handled;
	}

	private bool HandleRequest(AccountSession session, User user, ProtoMessage message, string id)
	{
		var followers = _followers.TryGetValue(user, out var list) ? list : _followers[user] = [];
		switch ((JM.ProtoCHPayloadType)message.PayloadType)
		{
			case JM.ProtoCHPayloadType.JM_STRATEGY_PROVIDER_SEARCH_REQ:
				var search = new JM.ProtoJMStrategyProviderSearchRes();
				search.StrategyProviderRoi.AddRange(Search(ProtoChannel.Read<JM.ProtoJMStrategyProviderSearchReq>(message)));
				session.Channel.Post(search, id);
				return true;
			case JM.ProtoCHPayloadType.JM_GET_STRATEGY_PROVIDER_REQ:
				var wanted = ProtoChannel.Read<JM.ProtoJMGetStrategyProviderReq>(message).StrategyProviderId;
				if (_strategies.Find(s => s.StrategyProviderId == wanted) is { } strategy) session.Channel.Post(new JM.ProtoJMGetStrategyProviderRes { StrategyProvider = strategy }, id);
				else Error(session, id, "CH_STRATEGY_PROVIDER_NOT_FOUND", $"Strategy provider {wanted} not found");
				return true;
			// A strategy's followers: active now, and all-time (the active ones and the users' stopped followers of it); the chart's daily
			// counts grow evenly from none at the strategy's start to today's count.
			case JM.ProtoCHPayloadType.JM_GET_PROVIDER_FOLLOWERS_STATS_REQ:
				var statsOf = _strategies.Find(s => s.StrategyProviderId == ProtoChannel.Read<JM.ProtoJMGetProviderFollowersStatsReq>(message).StrategyProviderId);
				if (statsOf == null) { Error(session, id, "CH_STRATEGY_PROVIDER_NOT_FOUND", "Strategy provider not found"); return true; }
				var stoppedFollowers = _followers.Values.SelectMany(f => f).Count(f => f.StrategyProviderId == statsOf.StrategyProviderId && f.FollowerStatus != JM.ProtoCHStrategyFollowerStatus.Started);
				session.Channel.Post(new JM.ProtoJMGetProviderFollowersStatsRes
				{
					StrategyProviderId = statsOf.StrategyProviderId, ActiveLiveFollowersCount = statsOf.Live ? statsOf.LiveFollowersCount : 0,
					ActiveDemoFollowersCount = statsOf.Live ? 0 : statsOf.LiveFollowersCount, AllTimeActiveFollowersCount = statsOf.LiveFollowersCount + stoppedFollowers,
				}, id);
				return true;
			case JM.ProtoCHPayloadType.JM_GET_FOLLOWERS_CHART_REQ:
				var chartRequest = ProtoChannel.Read<JM.ProtoJMGetFollowersChartReq>(message);
				var chartOf = _strategies.Find(s => s.StrategyProviderId == chartRequest.StrategyProviderId);
				var chart = new JM.ProtoJMGetFollowersChartRes();
				for (var day = Math.Max(chartRequest.FromTimestamp, chartOf?.UtcCreateTimestamp ?? long.MaxValue) / 86_400_000 * 86_400_000; day <= chartRequest.ToTimestamp; day += 86_400_000)
				{
					var count = (int)Math.Round(chartOf.LiveFollowersCount * Math.Clamp((double)(day - chartOf.UtcCreateTimestamp) / (World.Now - chartOf.UtcCreateTimestamp), 0, 1));
					chart.FollowersChart.Add(new JM.ProtoJMFollowersChartPoint { Timestamp = day, LiveFollowersCount = chartOf.Live ? count : 0, DemoFollowersCount = chartOf.Live ? 0 : count });
				}
				session.Channel.Post(chart, id);
				return true;
			case JM.ProtoCHPayloadType.JM_FAVORITE_STRATEGY_PROVIDER_LIST_REQ:
				var favoriteList = new JM.ProtoJMFavoriteStrategyProviderListRes();
				favoriteList.StrategyProvider.AddRange(_favorites.GetValueOrDefault(user, []).Select(f => _strategies.Find(s => s.StrategyProviderId == f)));
				session.Channel.Post(favoriteList, id);
				return true;
			case JM.ProtoCHPayloadType.JM_MARK_FAVORITE_STRATEGY_PROVIDER_REQ or JM.ProtoCHPayloadType.JM_UNMARK_FAVORITE_STRATEGY_PROVIDER_REQ:
				var mark = message.PayloadType == (uint)JM.ProtoCHPayloadType.JM_MARK_FAVORITE_STRATEGY_PROVIDER_REQ;
				var marked = mark ? ProtoChannel.Read<JM.ProtoJMMarkFavoriteStrategyProviderReq>(message).StrategyProviderId
					: ProtoChannel.Read<JM.ProtoJMUnmarkFavoriteStrategyProviderReq>(message).StrategyProviderId;
				if (_strategies.All(s => s.StrategyProviderId != marked)) { Error(session, id, "CH_STRATEGY_PROVIDER_NOT_FOUND", $"Strategy provider {marked} not found"); return true; }
				session.Channel.Post(mark ? new JM.ProtoJMMarkFavoriteStrategyProviderRes() : new JM.ProtoJMUnmarkFavoriteStrategyProviderRes(), id);
				SetFavorite(user, marked, mark);
				return true;
			// A strategy's open positions and closing deals (the history of closed positions) are its account's; a follower's, its sub-account's (the copies).
			case JM.ProtoCHPayloadType.CH_STRATEGY_PROVIDER_POSITION_LIST_REQ:
				var strategyPositions = new JM.ProtoCHStrategyProviderPositionListRes();
				if (_accounts.GetValueOrDefault(ProtoChannel.Read<JM.ProtoCHStrategyProviderPositionListReq>(message).StrategyProviderId) is { } positionsOf)
					strategyPositions.Position.AddRange(positionsOf.Positions.Values.Select(p => ToProto(positionsOf, p)));
				session.Channel.Post(strategyPositions, id);
				return true;
			case JM.ProtoCHPayloadType.JM_STRATEGY_PROVIDER_DEAL_LIST_REQ:
				var strategyDeals = new JM.ProtoJMStrategyProviderDealListRes();
				if (_accounts.GetValueOrDefault(ProtoChannel.Read<JM.ProtoJMStrategyProviderDealListReq>(message).StrategyProviderId) is { } dealsOf)
					strategyDeals.Deal.AddRange(dealsOf.Deals.Where(d => d.ClosePositionDetail != null).Select(ToProto));
				session.Channel.Post(strategyDeals, id);
				return true;
			case JM.ProtoCHPayloadType.CH_CTID_TRADER_ACCOUNT_POSITION_LIST_REQ:
				var positionsRequest = ProtoChannel.Read<JM.ProtoCHCtidTraderAccountPositionListReq>(message);
				if (Account(session, user, positionsRequest.TraderLogin, positionsRequest.PlantId, id) is not { } positionsAccount) return true;
				var accountPositions = new JM.ProtoCHCtidTraderAccountPositionListRes();
				accountPositions.Position.AddRange(positionsAccount.Positions.Values.Select(p => ToProto(positionsAccount, p)));
				session.Channel.Post(accountPositions, id);
				return true;
			case JM.ProtoCHPayloadType.JM_TRADER_ACCOUNT_DEAL_LIST_REQ:
				var dealsRequest = ProtoChannel.Read<JM.ProtoJMTraderAccountDealListReq>(message);
				if (Account(session, user, dealsRequest.TraderLogin, dealsRequest.PlantId, id) is not { } dealsAccount) return true;
				var accountDeals = new JM.ProtoJMTraderAccountDealListRes();
				accountDeals.Deal.AddRange(dealsAccount.Deals.Where(d => d.ClosePositionDetail != null).Select(ToProto));
				session.Channel.Post(accountDeals, id);
				return true;
			// The stand-in's plants (demo and live) take every copy-trading operation.
			case JM.ProtoCHPayloadType.JM_PLANT_STATUS_LIST_REQ:
				var plants = new JM.ProtoJMPlantStatusListRes();
				plants.PlantStatus.AddRange(ProtoChannel.Read<JM.ProtoJMPlantStatusListReq>(message).PlantId
					.Select(plant => new JM.ProtoJMPlantStatus { PlantId = plant, PlantStatus = ProtoCHPlantStatus.PLANT_STATUS_FULL }));
				session.Channel.Post(plants, id);
				return true;
			// An account's available funds are its free margin; a follower's sub-account adds the fees its strategy would take now
			// (AccruedFees); a rate converts between two assets at the market's prices.
			case JM.ProtoCHPayloadType.JM_AVAILABLE_FUNDS_REQ:
				var fundsRequest = ProtoChannel.Read<JM.ProtoJMAvailableFundsReq>(message);
				if (Account(session, user, fundsRequest.TraderLogin, fundsRequest.PlantId, id) is not { } fundsAccount) return true;
				var freeMargin = fundsAccount.Equity(_world.Market) - fundsAccount.UsedMargin(_world.Market);
				var funds = new JM.ProtoJMAvailableFundsRes { FreeMargin = Cents(Math.Max(0, freeMargin)), MoneyDigits = TraderAccount.MoneyDigits };
				if (followers.Find(f => f.TraderLogin == fundsAccount.Login) is { } funded)
					(funds.UnrealizedPerformanceFee, funds.UnrealizedManagementFee) = AccruedFees(funded, fundsAccount);
				session.Channel.Post(funds, id);
				return true;
			case JM.ProtoCHPayloadType.JM_GET_CONVERSION_RATE_REQ:
				var rateRequest = ProtoChannel.Read<JM.ProtoJMGetConversionRateReq>(message);
				session.Channel.Post(new JM.ProtoJMGetConversionRateRes { Rate = _world.Market.Convert(1, _world.Market.Asset(rateRequest.FromAsset), _world.Market.Asset(rateRequest.ToAsset)) }, id);
				return true;
			// A strategy's return over time: nothing at its start, its all-time return now (the stand-in keeps no history).
			case JM.ProtoCHPayloadType.JM_TW_ROI_BY_PROVIDER_REQ:
				var roiRequest = ProtoChannel.Read<JM.ProtoJMTWRoiByProviderReq>(message);
				var rois = new JM.ProtoJMTWRoiByProviderRes();
				foreach (var roiStrategy in _strategies.Where(s => roiRequest.StrategyProviderId.Contains(s.StrategyProviderId)))
				{
					rois.Roi.Add(new JM.ProtoJMTWRoiByProvider { StrategyProviderId = roiStrategy.StrategyProviderId, Timestamp = Math.Max(roiStrategy.UtcCreateTimestamp, roiRequest.FromTimestamp), ProviderTimeWeightedRoi = 0 });
					rois.Roi.Add(new JM.ProtoJMTWRoiByProvider { StrategyProviderId = roiStrategy.StrategyProviderId, Timestamp = World.Now, ProviderTimeWeightedRoi = roiStrategy.ProviderAllTimeTWRoi });
				}
				session.Channel.Post(rois, id);
				return true;
			// A follower's equity, and its return: what its equity gained over the funds invested in it.
			case JM.ProtoCHPayloadType.JM_GET_ACCOUNT_EQUITY_REQ:
				var equityRequest = ProtoChannel.Read<JM.ProtoJMGetAccountEquityReq>(message);
				if (Account(session, user, equityRequest.TraderLogin, equityRequest.PlantId, id) is not { } equityAccount) return true;
				session.Channel.Post(new JM.ProtoJMGetAccountEquityRes { Equity = Cents(equityAccount.Equity(_world.Market)), MoneyDigits = TraderAccount.MoneyDigits }, id);
				return true;
			case JM.ProtoCHPayloadType.JM_GET_ALL_TIME_TW_ROI_BY_TRADER_REQ:
				var traderRoiRequest = ProtoChannel.Read<JM.ProtoJMGetAllTimeTWRoiByTraderReq>(message);
				if (Account(session, user, traderRoiRequest.TraderLogin, traderRoiRequest.PlantId, id) is not { } roiAccount) return true;
				var invested = _invested.GetValueOrDefault(roiAccount.Login);
				var gain = invested > 0 ? (Cents(roiAccount.Equity(_world.Market)) - invested) * 10_000 / invested : 0;
				session.Channel.Post(new JM.ProtoJMGetAllTimeTWRoiByTraderRes { TraderAllTimeTWRoi = gain }, id);
				return true;
			case JM.ProtoCHPayloadType.JM_FOLLOWER_LIST_REQ:
				var followerList = new JM.ProtoJMFollowerListRes();
				followerList.Follower.AddRange(followers);
				session.Channel.Post(followerList, id);
				return true;
			case JM.ProtoCHPayloadType.JM_CREATE_FOLLOWER_REQ:
				var create = ProtoChannel.Read<JM.ProtoJMCreateFollowerReq>(message);
				var parent = user.Accounts.Find(a => a.CtidTraderAccountId == create.CtidTraderAccountId);
				var copied = _strategies.Find(s => s.StrategyProviderId == create.StrategyProviderId);
				if (parent == null || copied == null) { Error(session, id, "CH_CTID_TRADER_ACCOUNT_NOT_FOUND", "No such account or strategy"); return true; }
				if (create.Deposit > parent.Balance) { Error(session, id, "JM_NOT_ENOUGH_MONEY", "Not enough money"); return true; }
				var (follower, sub) = Follow(user, parent, copied, create.AccountSlEquityThreshold, create.MoneyDigits);
				session.Channel.Post(new JM.ProtoJMCreateFollowerRes { StrategyFollowerId = follower.StrategyFollowerId }, id);
				session.Channel.Post(new ProtoCHTraderAccountUpdateEvent { Action = ProtoCHTraderAccountUpdateAction.Added, CtidTraderAccount = session.ToProto(sub) });
				Move(session, parent, sub, copied, create.Deposit);
				CopyPositions(copied, sub, create.Deposit);
				Feed(user, Core.Protobuf.Blotter.ProtoBlotterItemType.FollowingCreatedUpdateItem, follower, sub);
				session.Channel.Post(new JM.ProtoJMFollowerEvent { Action = JM.ProtoCHStrategyFollowerUpdateAction.ADDED, LightFollower = follower });
				return true;
			case JM.ProtoCHPayloadType.JM_DEPOSIT_INVESTMENT_REQ:
				var deposit = ProtoChannel.Read<JM.ProtoJMDepositInvestmentReq>(message);
				if (Find(session, user, followers, deposit.StrategyFollowerId, id) is not { } toFund) return true;
				if (deposit.Amount > toFund.Parent.Balance) { Error(session, id, "JM_NOT_ENOUGH_MONEY", "Not enough money"); return true; }
				Move(session, toFund.Parent, toFund.Sub, toFund.Strategy, deposit.Amount);
				CopyPositions(toFund.Strategy, toFund.Sub, deposit.Amount);
				session.Channel.Post(new JM.ProtoJMDepositInvestmentRes(), id);
				return true;
			case JM.ProtoCHPayloadType.JM_WITHDRAW_INVESTMENT_REQ:
				var withdraw = ProtoChannel.Read<JM.ProtoJMWithdrawInvestmentReq>(message);
				if (Find(session, user, followers, withdraw.StrategyFollowerId, id) is not { } toDrain) return true;
				if (withdraw.Amount > toDrain.Sub.Balance) { Error(session, id, "JM_NOT_ENOUGH_MONEY", "Insufficient funds"); return true; }
				// The copies shrink with the funds: each closes the share of its volume that the removed amount held, rounded up to whole
				// volume steps (what stays open is never more than the remaining funds' share).
				foreach (var copy in toDrain.Sub.Positions.Values.ToList())
				{
					var step = copy.Symbol.StepVolume;
					var share = Math.Min(copy.Volume, (copy.Volume * withdraw.Amount + toDrain.Sub.Balance * step - 1) / (toDrain.Sub.Balance * step) * step);
					if (share > 0) toDrain.Sub.ClosePosition(_world, new ProtoClosePositionReq { PositionId = copy.Id, Volume = share }, World.Now);
				}
				Move(session, toDrain.Sub, toDrain.Parent, toDrain.Strategy, withdraw.Amount);
				session.Channel.Post(new JM.ProtoJMWithdrawInvestmentRes(), id);
				return true;
			case JM.ProtoCHPayloadType.JM_SET_MIRRORING_EQUITY_SL_REQ:
				var stopLoss = ProtoChannel.Read<JM.ProtoJMSetMirroringEquitySLReq>(message);
				var guarded = followers.Find(f => f.TraderLogin == stopLoss.TraderLogin && f.PlantId == stopLoss.PlantId);
				if (guarded == null) { Error(session, id, "JM_FOLLOWER_NOT_FOUND", $"No follower with login {stopLoss.TraderLogin}"); return true; }
				guarded.AccountSlEquityThreshold = stopLoss.AccountSlEquityThreshold;
				session.Channel.Post(new JM.ProtoJMSetMirroringEquitySLRes(), id);
				session.Channel.Post(new JM.ProtoJMFollowerEvent { Action = JM.ProtoCHStrategyFollowerUpdateAction.UPDATED, LightFollower = guarded });
				return true;
			case JM.ProtoCHPayloadType.JM_CHANGE_SEND_OWN_STATEMENT_REQ:
				var statement = ProtoChannel.Read<JM.ProtoJMChangeSendOwnStatementReq>(message);
				if (Find(session, user, followers, statement.StrategyFollowerId, id) is not { } reported) return true;
				reported.Follower.SendOwnStatement = statement.SendOwnStatement;
				session.Channel.Post(new JM.ProtoJMChangeSendOwnStatementRes(), id);
				session.Channel.Post(new JM.ProtoJMFollowerEvent { Action = JM.ProtoCHStrategyFollowerUpdateAction.UPDATED, LightFollower = reported.Follower });
				return true;
			case JM.ProtoCHPayloadType.JM_STOP_FOLLOWING_REQ:
				var stop = ProtoChannel.Read<JM.ProtoJMStopFollowingReq>(message);
				if (Find(session, user, followers, stop.StrategyFollowerId, id) is not { } stopped) return true;
				Stop(session, user, stopped);
				session.Channel.Post(new JM.ProtoJMStopFollowingRes(), id);
				session.Channel.Post(new JM.ProtoJMFollowerEvent { Action = JM.ProtoCHStrategyFollowerUpdateAction.UPDATED, LightFollower = stopped.Follower });
				return true;
			case JM.ProtoCHPayloadType.JM_START_FOLLOWING_REQ:
				var restart = ProtoChannel.Read<JM.ProtoJMStartFollowingReq>(message);
				if (Find(session, user, followers, restart.StrategyFollowerId, id) is not { } restarted) return true;
				restarted.Follower.FollowerStatus = JM.ProtoCHStrategyFollowerStatus.Started;
				restarted.Follower.AccountSlEquityThreshold = restart.AccountSlEquityThreshold;
				restarted.Follower.MoneyDigits = restart.MoneyDigits;
				restarted.Strategy.LiveFollowersCount++;
				Feed(user, Core.Protobuf.Blotter.ProtoBlotterItemType.FollowingStartedItem, restarted.Follower, restarted.Sub);
				session.Channel.Post(new JM.ProtoJMStartFollowingRes(), id);
				session.Channel.Post(new JM.ProtoJMFollowerEvent { Action = JM.ProtoCHStrategyFollowerUpdateAction.UPDATED, LightFollower = restarted.Follower });
				return true;
			default:
				return HandlePerformance(session, user, message, id);
		}
	}

	/// <summary>Answers the requests for a follower's performance from its sub-account's own history: its return over time,
	/// its equity over time, its trade statistics and its first deposit; false for a message of another kind.</summary>
	private bool HandlePerformance(AccountSession session, User user, ProtoMessage message, string id)
	{
		switch ((JM.ProtoCHPayloadType)message.PayloadType)
		{
			// Each step of the equity history weighs what the equity gained, less the money moved in or out meanwhile, against
			// the equity before it; it goes out in hundredths of a percent, as the all-time return does.
			case JM.ProtoCHPayloadType.JM_TW_ROI_BY_TRADER_REQ:
				var roiRequest = ProtoChannel.Read<JM.ProtoJMTWRoiByTraderReq>(message);
				var rois = new JM.ProtoJMTWRoiByTraderRes();
				foreach (var trader in roiRequest.Trader)
				{
					if (Account(session, user, trader.TraderLogin, trader.PlantId, id) is not { } roiAccount) return true;
					var steps = EquityHistory(roiAccount, Math.Min(roiRequest.ToTimestamp, World.Now)).Where(p => p.Time >= roiRequest.FromTimestamp).ToList();
					for (var i = 0; i < steps.Count; i++)
					{
						var moved = i == 0 ? 0 : roiAccount.BalanceHistory.Where(b => b.ChangeBalanceType != ProtoChangeBalanceType.BALANCE_CLOSE_POSITION
							&& b.ChangeTimestamp > steps[i - 1].Time && b.ChangeTimestamp <= steps[i].Time).Sum(b => b.Delta);
						var rate = i == 0 || steps[i - 1].Equity <= 0 ? 0 : (double)(steps[i].Equity - moved - steps[i - 1].Equity) / steps[i - 1].Equity;
						rois.Roi.Add(new JM.ProtoJMTWRoiByTrader { Timestamp = steps[i].Time, TraderTimeWeightedRoi = (long)Math.Round(rate * 10_000) });
					}
				}
				session.Channel.Post(rois, id);
				return true;
			// The stand-in samples the equity at each point, so its lowest and highest there are that equity.
			case JM.ProtoCHPayloadType.JM_GET_TRADER_FINANCIAL_HISTORY_REQ:
				var historyRequest = ProtoChannel.Read<JM.ProtoJMGetTraderFinancialHistoryReq>(message);
				if (Account(session, user, historyRequest.TraderLogin, historyRequest.PlantId, id) is not { } historyAccount) return true;
				var history = new JM.ProtoJMGetTraderFinancialHistoryRes();
				history.FinancialHistory.AddRange(EquityHistory(historyAccount, World.Now).Where(p => p.Time >= historyRequest.FromTimestamp).Select(p =>
					new JM.ProtoJMFinancialHistoryEntry { Timestamp = p.Time, Equity = p.Equity, Balance = p.Balance, MinEquity = p.Equity, MaxEquity = p.Equity }));
				session.Channel.Post(history, id);
				return true;
			// The trading server's daily statistics of the sub-account's closing deals (TradeStatistics.cs); both messages have the same fields.
			case JM.ProtoCHPayloadType.JM_TRADER_STATISTICS_REQ:
				var statisticsRequest = ProtoChannel.Read<JM.ProtoJMTraderStatisticsReq>(message);
				if (Account(session, user, statisticsRequest.TraderLogin, statisticsRequest.PlantId, id) is not { } statisticsAccount) return true;
				var statistics = new JM.ProtoJMTraderStatisticsRes();
				foreach (var day in TradeStatistics.Calculate(statisticsAccount, statisticsRequest.FromDate, statisticsRequest.ToDate).Statistic)
				{
					using var stream = new MemoryStream();
					ProtoBuf.Serializer.Serialize(stream, day);
					stream.Position = 0;
					statistics.Statistic.Add(ProtoBuf.Serializer.Deserialize<JM.ProtoJMTraderStatistics>(stream));
				}
				session.Channel.Post(statistics, id);
				return true;
			// Its first deposit (the sub-account opens empty).
			case JM.ProtoCHPayloadType.JM_GET_TRADER_INITIAL_BALANCE_REQ:
				var balanceRequest = ProtoChannel.Read<JM.ProtoJMGetTraderInitialBalanceReq>(message);
				if (Account(session, user, balanceRequest.TraderLogin, balanceRequest.PlantId, id) is not { } balanceAccount) return true;
				session.Channel.Post(new JM.ProtoJMGetTraderInitialBalanceRes { Balance = balanceAccount.BalanceHistory.FirstOrDefault(b => b.Delta != 0)?.Balance ?? 0 }, id);
				return true;
			default:
				return false;
		}
	}

	/// <summary>An account's equity and balance over time (cents), replayed from its history: at each change of its balance and
	/// each minute since the first money came in, up to the last point at until.</summary>
	private List<(long Time, long Equity, long Balance)> EquityHistory(TraderAccount account, long until)
	{
		var changes = account.BalanceHistory.Where(b => b.Delta != 0 && b.ChangeTimestamp <= until).Select(b => b.ChangeTimestamp).ToList();
		if (changes.Count == 0) return [];
		var minute = changes[0] / 60_000 * 60_000;
		var minutes = Enumerable.Range(1, (int)((until - minute) / 60_000)).Select(i => minute + i * 60_000L);
		return changes.Concat(minutes).Append(until).Where(t => t >= changes[0]).Distinct().Order()
			.Select(t => (t, EquityAt(account, t), account.BalanceHistory.Last(b => b.ChangeTimestamp <= t).Balance)).ToList();
	}

	/// <summary>An account's equity at a time (cents): its balance then, plus what the positions open then (their deals replayed,
	/// a position's price the average of its opening deals) had gained at the last tick at or before that time.</summary>
	private long EquityAt(TraderAccount account, long time)
	{
		var gain = 0d;
		foreach (var deals in account.Deals.Where(d => d.ExecutionTimestamp <= time).GroupBy(d => d.PositionId))
		{
			long volume = 0;
			var price = 0d;
			foreach (var deal in deals)
			{
				if (deal.ClosePositionDetail != null)
				{
					volume -= deal.ClosePositionDetail.ClosedVolume;
					continue;
				}
				price = (price * volume + deal.ExecutionPrice * deal.FilledVolume) / (volume + deal.FilledVolume);
				volume += deal.FilledVolume;
			}
			if (volume <= 0) continue;
			var opening = deals.First();
			var symbol = _world.Market.Find(opening.SymbolId);
			var tick = symbol.Ticks.LastOrDefault(t => t.Time <= time, new Tick(time, symbol.Bid, symbol.Ask));
			var sign = opening.TradeSide == ProtoTradeSide.BUY ? 1 : -1;
			var exit = (sign > 0 ? tick.Bid : tick.Ask) / 100000d;
			gain += _world.Market.Convert((exit - price) * sign * volume / 100d, symbol.Quote, account.DepositAsset);
		}
		return account.BalanceHistory.Last(b => b.ChangeTimestamp <= time).Balance + account.ToCents(gain);
	}

	/// <summary>A new follower of the strategy, copying into a new sub-account of the parent account.</summary>
	private (JM.ProtoJMFollower, TraderAccount) Follow(User user, TraderAccount parent, JM.ProtoJMStrategyProvider copied, long threshold, uint moneyDigits)
	{
		var sub = _world.AddAccount(user, parent.Live, 0, parent.Leverage, parent.DepositAsset.Name);
		sub.SubaccountOf = parent.CtidTraderAccountId;
		sub.Name = $"{copied.StrategyProviderName} {sub.Login}";
		var follower = new JM.ProtoJMFollower
		{
			StrategyFollowerId = _world.NextId(), StrategyProviderId = copied.StrategyProviderId, StrategyProviderName = copied.StrategyProviderName,
			PlantId = sub.Environment, TraderLogin = sub.Login, Environment = sub.Environment, AccountSlEquityThreshold = threshold,
			FollowerStatus = JM.ProtoCHStrategyFollowerStatus.Started, StartCopingTimestamp = World.Now, MoneyDigits = moneyDigits,
		};
		_followers[user].Add(follower);
		copied.LiveFollowersCount++;
		return (follower, sub);
	}

	/// <summary>A follower as kept beside the token file: its strategy, the account it copies from, its state and its sub-account's money.</summary>
	private sealed record KeptFollower(string Strategy, long Parent, JM.ProtoCHStrategyFollowerStatus Status, long Threshold, bool SendOwnStatement,
		uint MoneyDigits, long Balance, long Invested);

	private string KeptFile(User user) => _world.TokenFile == null ? null : $"{_world.TokenFile}-followers-{user.Id}.json";

	private void Keep(User user)
	{
		if (KeptFile(user) is not { } file || !_followers.TryGetValue(user, out var followers)) return;
		File.WriteAllText(file, System.Text.Json.JsonSerializer.Serialize(followers.Select(f => user.Accounts.Find(a => a.Login == f.TraderLogin) is var sub
			? new KeptFollower(f.StrategyProviderName, sub.SubaccountOf.Value, f.FollowerStatus, f.AccountSlEquityThreshold, f.SendOwnStatement, f.MoneyDigits,
				sub.Balance, _invested.GetValueOrDefault(sub.Login)) : null)));
	}

	/// <summary>With a token file, each user's followers are made again at the start as they were kept: the sub-account's money comes from
	/// the account it belongs to again, and a copying follower's copies open again.</summary>
	public void LoadKept()
	{
		foreach (var user in _world.Users)
		{
			if (KeptFile(user) is not { } file || !File.Exists(file)) continue;
			_followers[user] = [];
			foreach (var kept in System.Text.Json.JsonSerializer.Deserialize<List<KeptFollower>>(File.ReadAllText(file)))
			{
				var parent = user.Accounts.Find(a => a.CtidTraderAccountId == kept.Parent);
				var strategy = _strategies.Find(s => s.StrategyProviderName == kept.Strategy);
				var (follower, sub) = Follow(user, parent, strategy, kept.Threshold, kept.MoneyDigits);
				(follower.FollowerStatus, follower.SendOwnStatement) = (kept.Status, kept.SendOwnStatement);
				parent.ChangeBalance(_world, -kept.Balance, World.Now);
				sub.ChangeBalance(_world, kept.Balance, World.Now);
				_invested[sub.Login] = kept.Invested;
				strategy.MirroringFundsInUsd += kept.Invested;
				if (kept.Status == JM.ProtoCHStrategyFollowerStatus.Started) CopyPositions(strategy, sub, kept.Balance);
				else strategy.LiveFollowersCount--;
			}
		}
	}

	/// <summary>Stops copying: the copies close and the sub-account's balance goes back to the account it belongs to.</summary>
	private void Stop(AccountSession session, User user, Following stopped)
	{
		stopped.Follower.FollowerStatus = JM.ProtoCHStrategyFollowerStatus.Stopped;
		stopped.Strategy.LiveFollowersCount--;
		foreach (var copyId in stopped.Sub.Positions.Keys.ToList())
			stopped.Sub.ClosePosition(_world, new ProtoClosePositionReq { PositionId = copyId }, World.Now);
		Feed(user, Core.Protobuf.Blotter.ProtoBlotterItemType.FollowingStoppedItem, stopped.Follower, stopped.Sub);
		Move(session, stopped.Sub, stopped.Parent, stopped.Strategy, stopped.Sub.Balance);
	}

	/// <summary>After each price step: a copying follower whose equity has fallen to its equity stop loss is stopped, and the user's
	/// account sessions get its update and the equity stop loss event (while the user is signed in on one).</summary>
	public void StopOnEquityStopLoss()
	{
		foreach (var (user, followers) in _followers)
		{
			if (_world.AccountSessionsOf(user).FirstOrDefault() is not { } session) continue;
			foreach (var follower in followers.Where(f => f.FollowerStatus == JM.ProtoCHStrategyFollowerStatus.Started && f.AccountSlEquityThreshold > 0).ToList())
			{
				var sub = user.Accounts.Find(a => a.Login == follower.TraderLogin);
				if (Cents(sub.Equity(_world.Market)) > follower.AccountSlEquityThreshold) continue;
				Stop(session, user, new Following(follower, sub, user.Accounts.Find(a => a.CtidTraderAccountId == sub.SubaccountOf), _strategies.Find(s => s.StrategyProviderId == follower.StrategyProviderId)));
				_world.PublishToUser(user, new JM.ProtoJMFollowerEvent { Action = JM.ProtoCHStrategyFollowerUpdateAction.UPDATED, LightFollower = follower });
				_world.PublishToUser(user, new JM.ProtoJMMirroringEquitySLEvent { PlantId = follower.PlantId, TraderLogin = follower.TraderLogin });
				Keep(user);
			}
		}
	}

	/// <summary>The fees (cents) a follower's strategy would take from its sub-account now: the performance fee's share of what the
	/// equity gained over the net funds invested, and the yearly management fee's share of the equity for the time since copying started.</summary>
	private (long Performance, long Management) AccruedFees(JM.ProtoJMFollower follower, TraderAccount sub)
	{
		var strategy = _strategies.Find(s => s.StrategyProviderId == follower.StrategyProviderId);
		var equity = Cents(sub.Equity(_world.Market));
		var years = (World.Now - follower.StartCopingTimestamp) / (365.25 * 86_400_000);
		return ((long)Math.Round(Math.Max(0, equity - _invested.GetValueOrDefault(sub.Login)) * strategy.PerformanceFee / 10_000d),
			(long)Math.Round(Math.Max(0, equity) * strategy.ManagementFee / 10_000d * years));
	}

	private sealed record Following(JM.ProtoJMFollower Follower, TraderAccount Sub, TraderAccount Parent, JM.ProtoJMStrategyProvider Strategy);

	private static TraderAccount Account(AccountSession session, User user, long login, string plantId, string id)
	{
		var account = user.Accounts.Find(a => a.Login == login && a.Environment == plantId);
		if (account == null) Error(session, id, "CH_CTID_TRADER_ACCOUNT_NOT_FOUND", $"No account with login {login}");
		return account;
	}

	private Following Find(AccountSession session, User user, List<JM.ProtoJMFollower> followers, long strategyFollowerId, string id)
	{
		var follower = followers.Find(f => f.StrategyFollowerId == strategyFollowerId);
		if (follower == null) { Error(session, id, "JM_FOLLOWER_NOT_FOUND", $"Follower {strategyFollowerId} not found"); return null; }
		var sub = user.Accounts.Find(a => a.Login == follower.TraderLogin);
		return new Following(follower, sub, user.Accounts.Find(a => a.CtidTraderAccountId == sub.SubaccountOf), _strategies.Find(s => s.StrategyProviderId == follower.StrategyProviderId));
	}

	/// <summary>Notes the follower's creation, start or stop in the user's feed, with the funds invested in it and its return on them so far
	/// (in whole percent: the feed's items carry it so, where the follower's returns come in hundredths of a percent).</summary>
	private void Feed(User user, Core.Protobuf.Blotter.ProtoBlotterItemType type, JM.ProtoJMFollower follower, TraderAccount sub)
	{
		var invested = _invested.GetValueOrDefault(sub.Login);
		_world.News.Following(user, type, follower, sub, invested, invested > 0 ? (Cents(sub.Equity(_world.Market)) - invested) * 100 / invested : 0);
	}

	/// <summary>Moves an amount (cents) between a user's account and its follower sub-account; the strategy's investor funds follow,
	/// and both accounts' new balances go out as account updates and balance operations, and to their trading sessions as balance changes.</summary>
	private void Move(AccountSession session, TraderAccount from, TraderAccount to, JM.ProtoJMStrategyProvider strategy, long amount)
	{
		from.ChangeBalance(_world, -amount, World.Now);
		to.ChangeBalance(_world, amount, World.Now);
		var sub = to.SubaccountOf != null ? to : from;
		var invested = to == sub ? amount : -amount;
		strategy.MirroringFundsInUsd += invested;
		_invested[sub.Login] = _invested.GetValueOrDefault(sub.Login) + invested;
		foreach (var account in new[] { from, to })
		{
			_world.Publish(account, [account.BalanceChanged()]);
			session.Channel.Post(new ProtoCHTraderAccountUpdateEvent { Action = ProtoCHTraderAccountUpdateAction.Modified, CtidTraderAccount = session.ToProto(account) });
			session.Channel.Post(new JM.ProtoJMTradingExecutionEvent
			{
				TraderLogin = account.Login, PlantId = account.Environment, EventType = JM.ProtoCHTradingExecutionEventType.BalanceOperation,
				DepositWithdraw = new JM.ProtoJMDepositWithdraw
				{
					Delta = account == to ? amount : -amount, Balance = account.Balance, BalanceVersion = account.BalanceHistory.Count, Timestamp = World.Now, MoneyDigits = TraderAccount.MoneyDigits,
				},
			});
		}
	}

	/// <summary>Opens in a follower's sub-account the strategy's open positions scaled to the funds it has just received (over the
	/// strategy's balance), in whole volume steps, at the market; a position copied before grows by that volume (at the average price).</summary>
	private void CopyPositions(JM.ProtoJMStrategyProvider strategy, TraderAccount sub, long amount)
	{
		var now = World.Now;
		foreach (var p in _accounts[strategy.StrategyProviderId].Positions.Values)
		{
			var volume = p.Volume * amount / strategy.Balance / p.Symbol.StepVolume * p.Symbol.StepVolume;
			if (volume == 0) continue;
			var price = p.Side == ProtoTradeSide.BUY ? p.Symbol.AskPrice : p.Symbol.BidPrice;
			if (_copies.TryGetValue((sub.Login, p.Id), out var copyId) && sub.Positions.TryGetValue(copyId, out var copy))
			{
				copy.Price = Math.Round((copy.Price * copy.Volume + price * volume) / (copy.Volume + volume), p.Symbol.Digits + 1);
				copy.Volume += volume;
				copy.Updated = now;
			}
			else
			{
				copy = new OpenPosition { Id = _world.NextId(), Symbol = p.Symbol, Side = p.Side, Volume = volume, Price = price, OpenTime = now, Updated = now };
				sub.Positions[copy.Id] = copy;
				_copies[(sub.Login, p.Id)] = copy.Id;
			}
			sub.Deal(_world, _world.NextId(), copy.Id, p.Symbol, p.Side, volume, price, now);
		}
	}

	private static JM.ProtoCHSymbolInfo ToSymbolInfo(MarketSymbol s) =>
		new() { SymbolName = s.Name, Description = s.Description, Digits = s.Digits, PipPosition = s.Digits is 5 or 3 ? s.Digits - 1 : s.Digits, BaseAssetName = s.Base.Name };

	private JM.ProtoCHPosition ToProto(TraderAccount account, OpenPosition p) => new()
	{
		PositionId = p.Id, TradeSide = p.Side == ProtoTradeSide.BUY ? JM.ProtoCMTradeSide.Buy : JM.ProtoCMTradeSide.Sell, Symbol = ToSymbolInfo(p.Symbol), Volume = p.Volume,
		EntryPrice = p.Price, OpenTimestamp = p.OpenTime, UtcLastUpdateTimestamp = p.Updated, Profit = account.ToCents(account.UnrealizedPnL(_world.Market, p)), MoneyDigits = TraderAccount.MoneyDigits,
	};

	private JM.ProtoJMDeal ToProto(ProtoDeal d)
	{
		var symbol = _world.Market.Find(d.SymbolId);
		var deal = new JM.ProtoJMDeal
		{
			DealId = d.DealId, PositionId = d.PositionId, DealStatus = d.DealStatus, Symbol = ToSymbolInfo(symbol), TradeSide = d.TradeSide == ProtoTradeSide.BUY ? JM.ProtoCMTradeSide.Buy : JM.ProtoCMTradeSide.Sell,
			FilledVolume = d.FilledVolume, LotSize = symbol.LotSize, ExecutionPrice = d.ExecutionPrice, CreateTimestamp = d.CreateTimestamp, ExecutionTimestamp = d.ExecutionTimestamp, MoneyDigits = TraderAccount.MoneyDigits,
			BaseToUsdConversionRate = d.BaseToUsdConversionRate, FilledUsdVolume = (long)(d.FilledVolume * d.BaseToUsdConversionRate),
		};
		if (d.ClosePositionDetail is { } c)
			deal.PositionCloseDetails = new JM.ProtoJMClosePositionDetail { ClosedVolume = c.ClosedVolume, EntryPrice = c.EntryPrice, Profit = c.Profit, PositionOpenTimestamp = c.OffsetDealTimestamp, MoneyDigits = c.MoneyDigits };
		return deal;
	}

	/// <summary>A follower's sub-account names the account it belongs to; other accounts leave both fields unset.</summary>
	public static ProtoCHCtidTraderAccount MarkSubaccount(TraderAccount account, ProtoCHCtidTraderAccount proto)
	{
		if (account.SubaccountOf is { } parent) { proto.IsSubaccount = true; proto.SubaccountOf = parent; }
		return proto;
	}

	private static void Error(AccountSession session, string id, string code, string description) =>
		session.Channel.Post(new ProtoErrorRes { ErrorCode = code, Description = description }, id);
}
