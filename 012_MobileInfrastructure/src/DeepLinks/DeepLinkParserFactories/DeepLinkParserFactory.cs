/*
 * Chooses the parser for a deep link from the prefix that IDeepLinkPrefixExtractor returns. Most
 * parsers are created fresh on each call. The chat parser is one lazily resolved instance, and the
 * signal parser comes from a factory delegate. Dependencies needed by only some parsers are Lazy,
 * so they are built only when their prefix is seen.
 */
using System;
using Core.Container;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Deeplinks;
using Mobile.Domain.Parameters;
using Mobile.Infrastructure.DeepLinks.SpecificPrefixDeepLinkParsers;
using Mobile.ViewModels.Apps.TradeApp.TradeTabs;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.DeepLinks.DeepLinkParserFactories
{
    /// <summary>
    /// Picks the parser for a link's path by the path's first segment, each parser's prefix. A path with no parser
    /// is an invalid deep link.
    /// </summary>
    [Export(typeof(IDeepLinkParserFactory))]
    public sealed class DeepLinkParserFactory : IDeepLinkParserFactory
    {
        private readonly IBuildConfiguration _buildConfiguration;
        /// <summary>
        /// Resolved only when a copy link is parsed.
        /// </summary>
        private readonly Lazy<IBrokerConfigurationRepository> _brokerConfigurationRepository;
        /// <summary>
        /// Resolved once; every chat link gets the same parser instance.
        /// </summary>
        private readonly Lazy<IChatDeepLinkParser> _chatDeepLinkParser;
        private readonly IDeepLinkPrefixExtractor _deepLinkPrefixExtractor;
        /// <summary>
        /// Resolved on the first deposit or funds link, then shared by both parser kinds.
        /// </summary>
        private readonly Lazy<IFundsManagementBackStackService> _fundsManagementBackStackService;
        /// <summary>
        /// Gives a new signal parser for every signal link.
        /// </summary>
        private readonly Func<SignalDeepLinkParser> _signalDeepLinkParserFactory;

        public DeepLinkParserFactory(IDeepLinkPrefixExtractor deepLinkPrefixExtractor, IBuildConfiguration buildConfiguration,
            Lazy<IBrokerConfigurationRepository> brokerConfigurationRepository, Lazy<IChatDeepLinkParser> chatDeepLinkParser,
            Lazy<IFundsManagementBackStackService> fundsManagementBackStackService, Func<SignalDeepLinkParser> signalDeepLinkParserFactory)
        {
            _deepLinkPrefixExtractor = deepLinkPrefixExtractor;
            _buildConfiguration = buildConfiguration;
            _brokerConfigurationRepository = brokerConfigurationRepository;
            _chatDeepLinkParser = chatDeepLinkParser;
            _fundsManagementBackStackService = fundsManagementBackStackService;
            _signalDeepLinkParserFactory = signalDeepLinkParserFactory;
        }

        /// <summary>
        /// The argument goes to the extractor, and the switch compares the prefix it returns. The
        /// build configuration's broker flag is read on each call and passed to the accounts and
        /// deposit parsers. The search, watchlists, transactions and history keys come from
        /// DeepLinkTypesProvider rather than a Prefix constant. The last three share
        /// TradeTabDeepLinkParser: a watchlists link, for example, gets one bound to that key and
        /// TradeTabs.Watchlists. Any unmatched prefix throws InvalidDeepLinkException carrying that
        /// prefix.
        /// </summary>
        public ISpecificPrefixDeepLinkParser GetParser(string prefix) =>
            _deepLinkPrefixExtractor.ExtractPrefix(prefix) switch
            {
                AccountsDeepLinkParser.Prefix => new AccountsDeepLinkParser(_buildConfiguration.IsElronexBroker),
                AlgoDeepLinkParser.Prefix => new AlgoDeepLinkParser(),
                ChatDeepLinkParser.Prefix => _chatDeepLinkParser.Value,
                CopyDeepLinkParser.Prefix => new CopyDeepLinkParser(_brokerConfigurationRepository.Value),
                DealLinkParser.Prefix => new DealLinkParser(),
                DepositDeepLinkParser.Prefix => new DepositDeepLinkParser(_fundsManagementBackStackService.Value, _buildConfiguration.IsElronexBroker),
                FundsDeepLinkParser.Prefix => new FundsDeepLinkParser(_fundsManagementBackStackService.Value),
                InviteDeepLinkParser.Prefix => new InviteDeepLinkParser(),
                OrdersDeepLinkParser.Prefix => new OrdersDeepLinkParser(),
                PluginDeepLinkParser.Prefix => new PluginDeepLinkParser(),
                PositionsDeepLinkParser.Prefix => new PositionsDeepLinkParser(),
                PriceAlertsDeepLinkParser.Prefix => new PriceAlertsDeepLinkParser(),
                DeepLinkTypesProvider.Search => new SearchDeepLinkParser(),
                SettingsLinkParser.Prefix => new SettingsLinkParser(),
                SignalDeepLinkParser.Prefix => _signalDeepLinkParserFactory(),
                DeepLinkTypesProvider.Watchlists => new TradeTabDeepLinkParser(DeepLinkTypesProvider.Watchlists, TradeTabs.Watchlists),
                DeepLinkTypesProvider.Transactions => new TradeTabDeepLinkParser(DeepLinkTypesProvider.Transactions, TradeTabs.Transactions),
                DeepLinkTypesProvider.History => new TradeTabDeepLinkParser(DeepLinkTypesProvider.History, TradeTabs.History),
                var other => throw new InvalidDeepLinkException(other)
            };
    }
}
