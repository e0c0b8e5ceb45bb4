// Stand-in for a trading account's past on the trading server: the seed's open positions (with their opening deals),
// pending orders, closed trades (opening and closing deals, the profit in the balance history) and bonus operations.
using Core.Protobuf.Server.Common;

namespace Servers;

public static class AccountHistorySeed
{
	private const long Hour = 3_600_000;

	public static void Apply(World world, TraderAccount account, SeedAccount seed)
	{
		var now = World.Now;
		long Ago(double hours) => now - (long)(hours * Hour);
		if (seed.DepositNote != null) account.BalanceHistory[0].ExternalNote = seed.DepositNote;
		var times = seed.Positions.Concat(seed.Orders).Concat(seed.ClosedTrades).Select(t => t.HoursAgo).Concat(seed.Bonuses.Select(b => b.HoursAgo));
		if (times.Any())
		{
			// The account was opened, and its first deposit made, an hour before the first thing it did.
			account.Registered = Ago(times.Max() + 1);
			account.BalanceHistory[0].ChangeTimestamp = account.Registered;
		}
		foreach (var t in seed.ClosedTrades.OrderBy(t => -t.ClosedHoursAgo))
		{
			var (symbol, side, volume) = Parse(world, t);
			var positionId = world.NextId();
			account.Deal(world, world.NextId(), positionId, symbol, side, volume, t.Price, Ago(t.HoursAgo));
			var sign = side == ProtoTradeSide.BUY ? 1 : -1;
			var profit = account.ToCents(world.Market.Convert((t.ClosePrice - t.Price) * sign * volume / 100d, symbol.Quote, account.DepositAsset));
			var close = account.Deal(world, world.NextId(), positionId, symbol, side == ProtoTradeSide.BUY ? ProtoTradeSide.SELL : ProtoTradeSide.BUY, volume, t.ClosePrice, Ago(t.ClosedHoursAgo));
			close.ClosePositionDetail = new ProtoClosePositionDetail
			{
				EntryPrice = t.Price, Profit = profit, NetProfit = profit, ClosedVolume = volume, MoneyDigits = TraderAccount.MoneyDigits, OffsetDealTimestamp = Ago(t.HoursAgo),
			};
			account.ChangeBalance(world, profit, Ago(t.ClosedHoursAgo), ProtoChangeBalanceType.BALANCE_CLOSE_POSITION);
		}
		foreach (var t in seed.Positions)
		{
			var (symbol, side, volume) = Parse(world, t);
			var position = new OpenPosition { Id = world.NextId(), Symbol = symbol, Side = side, Volume = volume, Price = t.Price, OpenTime = Ago(t.HoursAgo), Updated = Ago(t.HoursAgo) };
			account.Positions[position.Id] = position;
			account.Deal(world, world.NextId(), position.Id, symbol, side, volume, t.Price, position.OpenTime);
		}
		foreach (var t in seed.Orders)
		{
			var (symbol, side, volume) = Parse(world, t);
			var order = new PendingOrder
			{
				Id = world.NextId(), Symbol = symbol, Side = side, Type = Enum.Parse<ProtoOrderType>(t.Type, true), Volume = volume, TriggerPrice = t.Price,
				Created = Ago(t.HoursAgo), Updated = Ago(t.HoursAgo),
			};
			account.Orders[order.Id] = order;
		}
		foreach (var b in seed.Bonuses.OrderBy(b => -b.HoursAgo))
			account.BonusHistory.Add(new ProtoBonusDepositWithdraw { BonusHistoryId = world.NextId(), ChangeTimestamp = Ago(b.HoursAgo), Delta = account.ToCents(b.Amount), MoneyDigits = TraderAccount.MoneyDigits });
	}

	private static (MarketSymbol Symbol, ProtoTradeSide Side, long Volume) Parse(World world, SeedTrade t) =>
		(world.Market.Find(t.Symbol) ?? throw new ArgumentException($"Seed symbol {t.Symbol} not found"), Enum.Parse<ProtoTradeSide>(t.Side, true), (long)Math.Round(t.Units * 100));
}
