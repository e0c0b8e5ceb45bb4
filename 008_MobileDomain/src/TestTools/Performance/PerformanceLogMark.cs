/*
 * Defines the fixed message texts written to the log at points in app startup, navigation and the
 * view lifecycle, so timings can be measured by searching for those texts. Most texts begin with
 * the shared prefix, but two constants do not. The static readonly group adds a dot after the
 * prefix.
 */
namespace Mobile.Domain.TestTools.Performance
{
    public static class PerformanceLogMark
    {
        /// <summary>
        /// A shared lead-in that makes performance lines easy to filter in the log.
        /// </summary>
        private const string Prefix = "Performance | ";

        public const string SymbolsUpdated = Prefix + "Watchlist UI got actual server data";
        public const string ProxyCServerConnectionStarted = Prefix + "Proxy cServer connection started";
        public const string ProxyCServerConnected = Prefix + "Proxy cServer connected";
        public const string ProxyCidConnectionStarted = Prefix + "Proxy CID connection started";
        public const string ProxyCidConnected = Prefix + "Proxy CID connected";
        public const string MainActivityOnCreateStarted = Prefix + "MainActivity OnCreate started";
        public const string MainActivityOnResumeFinished = Prefix + "MainActivity OnResume finished";
        public const string WatchlistTabViewOnCreateStarted = Prefix + "WatchlistTabView OnCreate started";
        public const string WatchlistCreated = Prefix + "Watchlist created";
        public const string MainActivityDrawingEnabled = Prefix + "Main Activity Drawing Enabled";
        public const string FirstAppLogsLine = Prefix + "First logs line";
        /// <summary>
        /// Unlike the others, this text has no prefix, so a filter on the prefix will not find it;
        /// the same holds for DroidApplicationConstructor.
        /// </summary>
        public const string ProgrammerAppStart = "App Initialized in a programmer opinion";
        public const string TradeAppViewOnCreateStarted = Prefix + "TradeAppView OnCreate started";
        public const string DroidApplicationConstructor = "App Constructor";

        /// <summary>
        /// These fields are static readonly rather than const, so their values are read at run time
        /// instead of being copied into calling code at compile time. Each produces text like the
        /// prefix followed by ".MainContainerBuild".
        /// </summary>
        public static readonly string MainContainerBuild = Prefix + ".MainContainerBuild";
        public static readonly string UIThreadLoadingRate = Prefix + ".UIThreadLoadingRate";
        public static readonly string NavigationStarted = Prefix + ".NavigationStarted";
        public static readonly string ViewStartedCreation = Prefix + ".ViewStartedCreation";
        public static readonly string PageViewModelLoaded = Prefix + ".PageViewModelLoaded";
        public static readonly string ViewCreated = Prefix + ".ViewCreated";
        public static readonly string FragmentInflated = Prefix + ".FragmentInflated";
        public static readonly string TabbedFragmentLayoutInflated = Prefix + ".TabbedFragmentLayoutInflated";
        public static readonly string CustomViewLoaded = Prefix + ".CustomViewLoaded";
        public static readonly string ButtonEnabilityChanged = Prefix + ".ButtonEnabilityChanged";
        public static readonly string OrderShownInOrdersList = Prefix + ".OrderShownInOrdersList";
        public static readonly string BusyIndicatorDestroyed = Prefix + ".BusyIndicatorDestroyed";
        public static readonly string BusyIndicatorHidden = Prefix + ".BusyIndicatorHidden";
        public static readonly string BusyIndicatorCreated = Prefix + ".BusyIndicatorCreated";
        public static readonly string BusyIndicatorAttached = Prefix + ".BusyIndicatorAttached";
        public static readonly string BusyIndicatorDetached = Prefix + ".BusyIndicatorDetached";
        public static readonly string BusyIndicatorShown = Prefix + ".BusyIndicatorShown";
    }
}
