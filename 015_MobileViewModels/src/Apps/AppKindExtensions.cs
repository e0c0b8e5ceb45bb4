/*
 * Maps between app kinds, the view-model types that host them and their localized display names.
 * ToViewModelType and ToAppName switch over the same seven kinds and throw for any other value.
 * ToAppKind goes the other way by testing a type against interfaces or base classes, and returns
 * null when nothing matches.
 */
using System;
using Mobile.Domain.Services.App;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.Algo;
using Mobile.ViewModels.Apps.Blotter;
using Mobile.ViewModels.Apps.ChatApp;
using Mobile.ViewModels.Apps.CopyApp;
using Mobile.ViewModels.Apps.FundsManagementApp;
using Mobile.ViewModels.Apps.Invite.InviteTabs;
using Mobile.ViewModels.Apps.TradeApp.TradeTabs;

namespace Mobile.ViewModels.Apps
{
	public static class AppKindExtensions
	{
		public static Type ToViewModelType(this AppKind appKind)
		{
			switch (appKind)
			{
				case AppKind.Trade:
					return typeof(TradeAppViewModel);
				case AppKind.Copy:
					return typeof(CopyAppViewModel);
				case AppKind.Blotter:
					return typeof(BlotterAppViewModel);
				case AppKind.Chat:
					return typeof(ChatAppViewModel);
				case AppKind.Deposit:
					return typeof(FundsManagementViewModel);
				case AppKind.Algo:
					return typeof(AlgoAppViewModel);
				case AppKind.Invite:
					return typeof(InviteAppViewModel);
				default:
					// Reached only for values outside the seven named kinds, such as an integer
					// cast to AppKind.
					throw new InvalidOperationException("unreachable");
			}
		}

		/// <summary>
		/// The checks run in this order and the first match wins, so a type assignable to several
		/// targets gets the earliest kind. Blotter and Deposit are tested against concrete classes,
		/// so their subclasses match too. A null type matches nothing, because IsAssignableFrom
		/// returns false for null, so the result is null.
		/// </summary>
		public static AppKind? ToAppKind(this Type viewModelType)
		{
			if (typeof(IChatAppViewModel).IsAssignableFrom(viewModelType))
				return AppKind.Chat;
			if (typeof(ICopyAppViewModel).IsAssignableFrom(viewModelType))
				return AppKind.Copy;
			if (typeof(BlotterAppViewModel).IsAssignableFrom(viewModelType))
				return AppKind.Blotter;
			if (typeof(FundsManagementViewModel).IsAssignableFrom(viewModelType))
				return AppKind.Deposit;
			if (typeof(ITradeAppViewModel).IsAssignableFrom(viewModelType))
				return AppKind.Trade;
			if (typeof(IAlgoAppViewModel).IsAssignableFrom(viewModelType))
				return AppKind.Algo;
			if (typeof(IInviteAppViewModel).IsAssignableFrom(viewModelType))
				return AppKind.Invite;
			return null;
		}

		public static string ToAppName(this AppKind appKind)
		{
			switch (appKind)
			{
				case AppKind.Trade:
					return MobileStrings.TradeAppName;
				case AppKind.Copy:
					return MobileStrings.CopyAppName;
				case AppKind.Blotter:
					return MobileStrings.BlotterAppName;
				case AppKind.Chat:
					return MobileStrings.ChatAppName;
				case AppKind.Deposit:
					return MobileStrings.DepositAppName;
				case AppKind.Algo:
					return MobileStrings.AlgoAppName;
				case AppKind.Invite:
					return MobileStrings.InviteAppName;
				default:
					throw new InvalidOperationException("unreachable");
			}
		}
	}
}
