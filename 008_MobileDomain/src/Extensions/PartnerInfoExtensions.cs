/*
 * Reads the web link from partner configuration.
 */
using Mobile.Domain.Application.Configuration;
using System.Linq;

namespace Mobile.Domain.Extensions
{
	public static class PartnerInfoExtensions
	{
		public static string GetCTraderWebLink(this IPartnerInfo partnerInfo)
		{
			// Gives null when no destination has that display name; SingleOrDefault throws if
			// several do.
			var redirectDestination = partnerInfo
				.RedirectDestinations
				.SingleOrDefault(r => r.DisplayName == "cTrader Web");
			return redirectDestination?.Url;
		}
	}
}
