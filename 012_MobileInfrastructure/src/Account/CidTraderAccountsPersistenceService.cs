/*
 * Holds the dependencies for persisting CId trader accounts: a lazily created accounts memento and
 * a translator between accounts and their memento form.
 */
using System;
using Core.Container;
using Mobile.Domain.CId.Account;
using Mobile.Infrastructure.Persistence.Mementoes;
using Mobile.Infrastructure.Server.PersistingMechanism.Users;

namespace Mobile.Infrastructure.Account
{
    [Export(typeof(ICidTraderAccountsPersistenceService))]
    public partial class CidTraderAccountsPersistenceService : ICidTraderAccountsPersistenceService
    {
        /// <summary>
        /// Lazy, so the memento is only built on the first access to Value rather than when this
        /// service is constructed.
        /// </summary>
        private readonly Lazy<CidTraderAccountsMemento> _cidTraderAccountsMementoLazy;
        private readonly ICIdTraderAccountMementoTranslator _cIdTraderAccountMementoTranslator;

        public CidTraderAccountsPersistenceService(Lazy<CidTraderAccountsMemento> cidTraderAccountsMementoLazy,
            ICIdTraderAccountMementoTranslator cIdTraderAccountMementoTranslator)
        {
            _cidTraderAccountsMementoLazy = cidTraderAccountsMementoLazy;
            _cIdTraderAccountMementoTranslator = cIdTraderAccountMementoTranslator;
        }
    }
}
