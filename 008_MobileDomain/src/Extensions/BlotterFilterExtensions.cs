/*
 * Builds one log line from a blotter filter, listing the enabled and disabled CId trader and plain
 * account logins, the excluded types and the two alias lists, each collection flattened with
 * JoinToString.
 */
using System.Linq;
using Core.Tools.Extensions;
using Mobile.Domain.Blotter.Filter;

namespace Mobile.Domain.Extensions
{
	public static class BlotterFilterExtensions
	{
		public static string FormatForLogs(this IBlotterFilter filter)
		{
			var excludedTypes = filter.ExcludedTypes.JoinToString();
			// Accounts are reduced to their TraderLogin, so only logins, not whole account
			// objects, reach the log.
			var enabledCIdTraderAccounts = filter.EnabledCIdTraderAccounts.Select(a => a.TraderLogin).JoinToString();
			var disabledCIdTraderAccounts = filter.DisabledCIdTraderAccounts.Select(a => a.TraderLogin).JoinToString();
			var enabledAccounts = filter.EnabledAccounts.Select(a => a.TraderLogin).JoinToString();
			var disabledAccounts = filter.DisabledAccounts.Select(a => a.TraderLogin).JoinToString();
			var autochartistAliases = filter.AutochartistAliases.JoinToString();
			var tradingCentralAliases = filter.TradingCentralAliases.JoinToString();

			// The parts are concatenated in a fixed order, starting with the CID logins, so log
			// lines stay comparable.
			return $"enabled CID trader logins: [{enabledCIdTraderAccounts}], disabled CID trader logins: [{disabledCIdTraderAccounts}], " +
			       $"enabled logins: [{enabledAccounts}], disabled logins: [{disabledAccounts}], excluded types: [{excludedTypes}], " +
						 $"autochartistAliases: [{autochartistAliases}], tradingCentralAliases: {tradingCentralAliases}";
		}
	}
}
