/*
 * Holds the editable state of a blotter filter: which item types are hidden, which trader accounts
 * are enabled or disabled, which Trading Central and Autochartist aliases are selected, and a
 * per-broker message switch. The constructor copies each input into private collections, the
 * getters read them, and most setters change them and then raise Changed. Enabling an account
 * moves the same account object from one list to the other instead of setting a flag. Merge
 * replaces only the two alias lists and raises no Changed event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Tools.Extensions;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Blotter.Filter;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Aliases;

namespace Mobile.ViewModels.Apps.Blotter.Filter
{
    public sealed class MutableFilter : IMutableFilter
    {
        private readonly List<string> _autochartistAliases;
        private readonly Dictionary<string, bool> _brokerMessages;
        private readonly List<ICIdTraderAccount> _disabledAccounts;
        private readonly List<ICIdTraderAccount> _enabledAccounts;
        private readonly HashSet<BlotterItemType> _excludedTypes;
        private readonly List<string> _tradingCentralAliases;

        public MutableFilter(IEnumerable<BlotterItemType> excludedTypes, IEnumerable<ICIdTraderAccount> enabledAccounts, IEnumerable<ICIdTraderAccount> disabledAccounts, IEnumerable<string> tradingCentralAliases, IEnumerable<string> autochartistAliases, IReadOnlyDictionary<string, bool> brokerMessages)
        {
            // Inputs are copied, so later changes here do not touch the caller's sequences; the
            // set also makes a repeated excluded type count once.
            _excludedTypes = new HashSet<BlotterItemType>(excludedTypes);
            _enabledAccounts = enabledAccounts.ToList();
            _disabledAccounts = disabledAccounts.ToList();
            _tradingCentralAliases = tradingCentralAliases.ToList();
            _autochartistAliases = autochartistAliases.ToList();
            _brokerMessages = brokerMessages.ToDictionary();
        }

        public IReadOnlyList<ICIdTraderAccount> EnabledAccounts => _enabledAccounts;

        public IReadOnlyList<ICIdTraderAccount> DisabledAccounts => _disabledAccounts;

        public IReadOnlyCollection<string> TradingCentralAliases => _tradingCentralAliases;

        public IReadOnlyCollection<string> AutochartistAliases => _autochartistAliases;

        public IReadOnlyDictionary<string, bool> BrokerMessages => _brokerMessages;

        /// <summary>
        /// Rebuilt on every read, for example a broker titled "alpha" sorts before "Beta" because
        /// titles are lower-cased; within one broker, live accounts come before others and higher
        /// logins come first.
        /// </summary>
        public IOrderedEnumerable<ICIdTraderAccount> FilterAccounts => EnabledAccounts.Concat(DisabledAccounts)
                                                                                       .OrderBy(a => a.BrokerTitle.ToLower())
                                                                                       .ThenByDescending(a => a.IsLive)
                                                                                       .ThenByDescending(a => a.TraderLogin);

        /// <summary>
        /// Returns a new array each time, so callers get a snapshot and cannot change the set
        /// through it.
        /// </summary>
        public IReadOnlyList<BlotterItemType> ExcludedTypes => _excludedTypes.ToArray();

        public bool GetTypeOptionValue(IEnumerable<BlotterItemType> itemTypes)
        {
            // True only when none of the given types is excluded, so a grouped option reads as on
            // only if every type in the group is shown; an empty sequence gives true.
            return !itemTypes.Any(_excludedTypes.Contains);
        }

        /// <summary>
        /// Changed is raised even when the sequence is empty or nothing actually changed.
        /// </summary>
        public void SetTypeOptionValue(IEnumerable<BlotterItemType> itemTypes, bool value)
        {
            foreach (var itemType in itemTypes)
            {
                if (value)
                _excludedTypes.Remove(itemType);
                else
                _excludedTypes.Add(itemType);
            }

            Changed.Raise();
        }

        public bool GetSymbolAliasValue(BlotterItemType itemType, SymbolAlias symbolAlias)
        {
            // Throws NotSupportedException for any item type other than the two signal kinds.
            var aliasContainer = GetAliasContainer(itemType, out var aliasGetter);
            return aliasContainer.Contains(aliasGetter(symbolAlias));
        }

        public void SetSymbolAliasValue(BlotterItemType itemType, SymbolAlias symbolAlias, bool value)
        {
            var aliasContainer = GetAliasContainer(itemType, out var aliasGetter);
            // The container is a list, so setting the same alias on twice stores it twice, and one
            // later Remove leaves a copy behind, keeping GetSymbolAliasValue true.
            if (value)
                aliasContainer.Add(aliasGetter(symbolAlias));
            else
                aliasContainer.Remove(aliasGetter(symbolAlias));

            Changed.Raise();
        }

        public void SetBrokerMessageValue(string brokerName, bool value)
        {
            _brokerMessages[brokerName] = value;
            Changed.Raise();
        }

        public bool GetBrokerMessageValue(string brokerName)
        {
            // A broker with no stored entry counts as on, so broker messages are shown unless
            // explicitly switched off.
            return _brokerMessages.TryGetValue(brokerName, out var value)
                       ? value
                       : true;
        }

        public event Action Changed;

        public bool GetAccountEnability(long traderLogin, string brokerName, string environment)
        {
            // Matches on login, broker name and environment together, the same test
            // AreAccountsEqual applies.
            return _enabledAccounts.Any(a => a.TraderLogin == traderLogin && a.BrokerName == brokerName && a.Environment == environment);
        }

        public void SetAccountEnability(long traderLogin, string brokerName, string environment, bool value)
        {
            if (value)
            {
                // SingleOrDefault throws if two disabled accounts match; when none matches, such
                // as an account that is already enabled, the method returns without raising
                // Changed.
                var account = _disabledAccounts.SingleOrDefault(a => AreAccountsEqual(traderLogin, brokerName, environment, a));
                if (account == null)
                    return;

                // The account is appended to the end of the other list; FilterAccounts sorts
                // afresh, so list order does not affect it.
                _disabledAccounts.Remove(account);
                _enabledAccounts.Add(account);
            }
            else
            {
                var account = _enabledAccounts.SingleOrDefault(a => AreAccountsEqual(traderLogin, brokerName, environment, a));
                if (account == null)
                    return;

                _enabledAccounts.Remove(account);
                _disabledAccounts.Add(account);
            }

            Changed.Raise();
        }

        public void Merge(IBlotterFilter filter)
        {
            // The source aliases are copied before clearing, so merging a filter whose lists are
            // these same lists does not empty them.
            var newAutochartistAliases = filter.AutochartistAliases.ToArray();
            _autochartistAliases.Clear();
            foreach (var alias in newAutochartistAliases)
                _autochartistAliases.Add(alias);

            var newTradingCentralAliases = filter.TradingCentralAliases.ToArray();
            _tradingCentralAliases.Clear();
            foreach (var alias in newTradingCentralAliases)
                _tradingCentralAliases.Add(alias);
        }

        private static bool AreAccountsEqual(long traderLogin, string brokerName, string environment, ICIdTraderAccount a)
        {
            return a.TraderLogin == traderLogin && a.BrokerName == brokerName && a.Environment == environment;
        }

        /// <summary>
        /// Returns the list to edit and, through aliasGetter, which alias property of a SymbolAlias
        /// is stored in it.
        /// </summary>
        private List<string> GetAliasContainer(BlotterItemType itemType, out Func<SymbolAlias, string> aliasGetter)
        {
            switch (itemType)
            {
                case BlotterItemType.TradingCentralSignal:
                    aliasGetter = symbolAlias => symbolAlias.TradingCentralAlias;
                    return _tradingCentralAliases;

                case BlotterItemType.AutochartistSignal:
                    aliasGetter = symbolAlias => symbolAlias.AutochartistAlias;
                    return _autochartistAliases;

                default:
                    throw new NotSupportedException(itemType.ToString());
            }
        }
    }
}
