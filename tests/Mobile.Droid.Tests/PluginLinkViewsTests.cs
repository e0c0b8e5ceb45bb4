using System.Web;
using Mobile.Droid.miriNex.Navigation;
using Mobile.Droid.miriNex.Views.Apps.TradeApp.SymbolOverview;
using Mobile.Droid.miriNex.Views.Apps.TradeApp.TradeTabs;
using Mobile.Droid.miriNex.Views.Plugins.PluginBottomSheet;
using Mobile.Infrastructure.DeepLinks.SpecificPrefixDeepLinkParsers;

namespace Mobile.Droid.Tests;

/// <summary>
/// A plugin link's back stack (PluginDeepLinkParser), which names the screens under the sheet by their interfaces, shown
/// by the app's views as MainActivityFragmentActivator finds them.
/// </summary>
public class PluginLinkViewsTests
{
	[Theory]
	[InlineData("TRADE_TAB_BOTTOM_SHEET", new[] { typeof(TradeAppView), typeof(PluginBottomSheetFragment) })]
	[InlineData("SYMBOL_OVERVIEW_BOTTOM_SHEET", new[] { typeof(TradeAppView), typeof(SymbolOverviewView), typeof(PluginBottomSheetFragment) })]
	public async Task Each_screen_of_a_plugin_link_has_its_view(string placement, Type[] views)
	{
		var link = new Uri($"https://web.broker.example/plugin?id=502&placement={placement}");
		var configuration = await new PluginDeepLinkParser().Parse(link.AbsolutePath, HttpUtility.ParseQueryString(link.Query), null);

		Assert.Equal(views, configuration.BackStack.Select(item => MainActivityFragmentActivator.FindViewType(item.ViewModelType)));
	}
}
