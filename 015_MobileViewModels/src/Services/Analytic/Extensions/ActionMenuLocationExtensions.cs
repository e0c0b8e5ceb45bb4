/*
 * Turns an ActionMenuLocation into the fixed analytics method string; only CopyingTab,
 * FollowerDetailsScreen and StrategyProviderDetails are handled, and any other value throws
 * ArgumentOutOfRangeException.
 */
using System;
using Mobile.ViewModels.Apps.CopyApp.Copying;

namespace Mobile.ViewModels.Services.Analytic.Extensions
{
	public static class ActionMenuLocationExtensions
	{
		public static string ToAnalyticMethod(this ActionMenuLocation actionMenuLocation)
		{
			switch (actionMenuLocation)
			{
				case ActionMenuLocation.CopyingTab:
					return "copyingTab";
				case ActionMenuLocation.FollowerDetailsScreen:
					return "investmentScreen";
				case ActionMenuLocation.StrategyProviderDetails:
					return "strategyScreen";
				default:
					throw new ArgumentOutOfRangeException(nameof(actionMenuLocation), actionMenuLocation, null);
			}
		}
	}
}
