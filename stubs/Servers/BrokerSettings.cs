// Stand-in for the public broker settings set (the app's BrokerSettingsUrl, read by 001's BrokerConfigurationTranslator):
// one entry, the build's broker, with the values of the app's built-in configuration except that Trading Central
// (the chart's targets) and the refer item (the menu's invite share) are on; with --follower-confirmation the broker asks
// its live accounts to confirm a start of copying.
namespace Servers;

public static class BrokerSettings
{
	public static bool FollowerConfirmation { get; set; }

	public static string Json => $$"""
		{
		  "comparableVersionNumber": 1,
		  "brokers": {
		    "cysarelmarkets": {
		      "BrokerInfo": { "name": "CysaRel Markets", "website": "https://www.broker.example", "immutablesimplifiedname": "cysarelmarkets", "isustradingenabled": false },
		      "FeatureSwitchingInfo": { "showautochartists": false, "sqaenabled": false },
		      "NetworkInfo": { "plantid": "cysarel", "proxylisturl": "https://plist.platform-cloud.example/cs/broker/plist" },
		      "FundsManagement": { "isenabled": true },
		      "SwapFree": { "isenabled": true },
		      "FixApi": { "available": true },
		      "Mobile": { "isnotenoughbalanceredirectenabled": false, "hidecopyhelpmessagebutton": true, "showrefer": true, "showmarketsentiments": false,
		        "showtradingcentral": true, "iscopyenabled": true, "iscopyhelpbuttonenabled": true, "createfollowerconfirmation": {{(FollowerConfirmation ? "true" : "false")}},
		        "issignallinkenabled": true, "copystrategyproviderlastdealhours": 8760, "isinviteappenabled": true, "newauthreq": true },
		      "MobileAndroid": { "isblotterenabled": true, "isbottommenuenabled": true, "isdepositappenabled": true, "isautomateenabled": true },
		      "CrossBroker": { "crossbrokergroupname": "", "isexcludedfrombigcrossbroker": false, "isaccountcreationenabled": false, "isfeaturedbroker": false,
		        "accountcreationurl": "", "sortingnumber": 0, "issuspended": false }
		    }
		  }
		}
		""";
}
