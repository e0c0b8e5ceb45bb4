using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Analytic;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.User;
using Mobile.Infrastructure.DeepLinks.UniversalDeepLinkParser;
using Mobile.Infrastructure.Pushes.Messages;
using Mobile.Infrastructure.Pushes.Messages.Notifications;
using Mobile.Infrastructure.Pushes.Messages.Notifications.Formers;
using Mobile.ViewModels.Apps.TradeApp.TradeTabs;
using Mobile.ViewModels.Tests;

namespace Mobile.Infrastructure.Tests;

/// <summary>
/// A push's link to the watchlists, the transactions or the history (its account in the query) opens that tab of the
/// trade app.
/// </summary>
public class PushTabLinkTests
{
	[Theory]
	[InlineData("https://web.broker.example/watchlists", TradeTabs.Watchlists)]
	[InlineData("https://web.broker.example/transactions?acc=3001004", TradeTabs.Transactions)]
	[InlineData("https://web.broker.example/history/", TradeTabs.History)]
	public async Task A_push_link_opens_its_tab_of_the_trade_app(string link, TradeTabs tab)
	{
		var container = new ExportContainer([typeof(UniversalDeepLinkParser).Assembly]);
		container.RegisterInstance(Stub.Of<IBuildConfiguration>());
		container.RegisterInstance(Stub.Of<IAnalyticService>());

		var stack = await container.Resolve<IUniversalDeepLinkParser>().ParseAsync(link, PublicCancellationToken.None);

		var screen = Assert.Single(stack.BackStack);
		Assert.Equal(typeof(TradeAppViewModel), screen.ViewModelType);
		Assert.Equal(tab, ((TradeAppViewModelParameters)screen.ViewModelParameter).DesiredTabKind);
	}

	/// <summary>
	/// A filled pending order's push that names no order type shows the entry price.
	/// </summary>
	[Fact]
	public void A_filled_order_push_without_its_order_type_shows_the_entry_price()
	{
		var push = new PushParser(new PushData(new Dictionary<string, string>
		{
			[PushParser.TradeSideKey] = "BUY",
			[PushParser.SymbolNameKey] = "EURUSD",
			[PushParser.ExecutedVolumeKey] = "0.5",
			[PushParser.EntryPriceKey] = "1.08512"
		}), Stub.Of<IUserTimeOffsetService>());

		Assert.Contains("1.08512", new PendingOrderFilledPushCreator().GetMessageBody(push));
	}
}
