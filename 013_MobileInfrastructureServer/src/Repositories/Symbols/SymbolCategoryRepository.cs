using System;
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Threading;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.Repositories;
using Mobile.Domain.Symbols;

namespace Mobile.Infrastructure.Server.Repositories.Symbols
{
    /// <summary>
    /// The symbol categories met in the symbols of the current trading account, one instance per
    /// category id. The protocol here has no category list message, so a category carries its id and
    /// an unnamed asset class, the same default the domain uses for an archived symbol. Ready while
    /// the trading connection is ready; a lost connection forgets the categories.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(ISymbolCategoryRepository))]
    public sealed class SymbolCategoryRepository : ReadyStatusProviderBase, ISymbolCategoryRepository
    {
        private readonly IServerCommunicator _serverCommunicator;
        private readonly Dictionary<long, ISymbolCategory> _categories = new Dictionary<long, ISymbolCategory>();

        public SymbolCategoryRepository(IServerCommunicator serverCommunicator)
            : base(ThreadKind.Main)
        {
            _serverCommunicator = serverCommunicator;
            _serverCommunicator.IsReadyChanged += OnServerCommunicatorIsReadyChanged;
            IsReady = _serverCommunicator.IsReady;
        }

        public ISymbolCategory GetCategoryByIdOrDefault(long categoryId, string symbolName, long symbolId)
        {
            if (!_categories.TryGetValue(categoryId, out var category))
            {
                category = new SymbolCategory(categoryId, new AssetClass());
                _categories.Add(categoryId, category);
            }

            return category;
        }

        private void OnServerCommunicatorIsReadyChanged()
        {
            if (!_serverCommunicator.IsReady)
            {
                _categories.Clear();
            }

            IsReady = _serverCommunicator.IsReady;
        }

        public void Dispose()
        {
            _serverCommunicator.IsReadyChanged -= OnServerCommunicatorIsReadyChanged;
        }
    }
}
