// Stand-in for the account server's Trading Central signals (ProtoCIDGetTradingCentralReq): for each asked symbol (a
// symbol's alias here is its name) the classic floor pivot levels of its last period of one-minute bars (four hours
// for the short term, a day for the long term). A period that closed above its open gives a rising signal (its pivot
// is the first support, the target the second resistance), else a falling one (pivot at the first resistance); its
// story's paragraphs give the period's high, low and close and the levels.
using Core.Protobuf.CId.Messages;

namespace Servers;

public static class TradingSignals
{
	public static ProtoCIDGetTradingCentralRes Answer(Market market, ProtoCIDGetTradingCentralReq request, long now)
	{
		var response = new ProtoCIDGetTradingCentralRes();
		var periodMs = (request.Term == ProtoCIDAnalyticalDataTargetTerm.ShortTerm ? 4 * 60 : 24 * 60) * 60_000L;
		foreach (var alias in request.Symbol.Distinct())
		{
			var symbol = market.Symbols.FirstOrDefault(s => s.Name == alias);
			var bars = symbol?.Minutes.Where(b => b.Time >= now - periodMs).ToList();
			if (bars is not { Count: > 0 }) continue;

			double Price(long units) => units / 100000d;
			double high = Price(bars.Max(b => b.High)), low = Price(bars.Min(b => b.Low));
			double open = Price(bars[0].Open), close = Price(bars[^1].Close);
			var pivot = (high + low + close) / 3;
			double r1 = 2 * pivot - low, s1 = 2 * pivot - high;
			double r2 = pivot + (high - low), s2 = pivot - (high - low);
			double r3 = high + 2 * (pivot - low), s3 = low - 2 * (high - pivot);
			var rising = close > open;
			double Round(double price) => Math.Round(price, symbol.Digits);
			var target = rising ? r2 : s2;
			var signal = new ProtoCIDTradingCentral
			{
				Symbol = alias,
				Timestamp = bars[^1].Time,
				Term = request.Term,
				Pivot = Round(rising ? s1 : r1),
				Resistance1 = Round(r1), Resistance2 = Round(r2), Resistance3 = Round(r3),
				Support1 = Round(s1), Support2 = Round(s2), Support3 = Round(s3),
				Title = $"{alias}: {(rising ? "rising" : "falling")} towards {Round(target)}",
				Summary = $"{(rising ? "Long" : "Short")} positions {(rising ? "above" : "below")} {Round(rising ? s1 : r1)}, target {Round(target)}.",
			};
			signal.Paragraph.Add($"The period's high {Round(high)}, low {Round(low)}, close {Round(close)}.");
			signal.Paragraph.Add($"Resistances {Round(r1)}, {Round(r2)}, {Round(r3)}; supports {Round(s1)}, {Round(s2)}, {Round(s3)}.");
			response.Data.Add(signal);
		}
		return response;
	}
}
