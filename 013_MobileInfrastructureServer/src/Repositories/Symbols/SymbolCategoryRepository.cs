using System;
using System.Collections.Generic;
using Core.Container;
using Core.Protobuf.Server.Common;
using Core.Tools.Threading;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.Repositories;
using Mobile.Domain.Symbols;

namespace Mobile.Infrastructure.Server.Repositories.Symbols
{
    /// <summary>
    /// The symbol categories of the current trading account, one instance per category id. Once the trading connection
    /// and the asset classes are ready the category list is asked from the server; its answer names each category and
    /// gives it its asset class, and makes the repository ready. A category id that the list lacks gets an unnamed
    /// category with an unnamed asset class, the same default the domain uses for an archived symbol. A lost connection
    /// forgets the categories.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(ISymbolCategoryRepository))]
    public sealed class SymbolCategoryRepository : ReadyStatusProviderBase, ISymbolCategoryRepository
    {
        private readonly IServerCommunicator _serverCommunicator;
        private readonly IAssetClassRepository _assetClassRepository;
        private readonly Dictionary<long, ISymbolCategory> _categories = new Dictionary<long, ISymbolCategory>();

        public SymbolCategoryRepository(IServerCommunicator serverCommunicator, IAssetClassRepository assetClassRepository)
            : base(ThreadKind.Main)
        {
            _serverCommunicator = serverCommunicator;
            _assetClassRepository = assetClassRepository;
            _serverCommunicator.RegisterCallback<ProtoSymbolCategoryListRes>(OnSymbolCategoryListReceived);
            _serverCommunicator.IsReadyChanged += OnServerCommunicatorIsReadyChanged;
            _assetClassRepository.IsReadyChanged += RequestCategories;
            RequestCategories();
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

        private void RequestCategories()
        {
            if (_serverCommunicator.IsReady && _assetClassRepository.IsReady)
            {
                _serverCommunicator.SendRequest(new ProtoSymbolCategoryListReq());
            }
        }

        private void OnSymbolCategoryListReceived(ProtoSymbolCategoryListRes response, string clientMessageId)
        {
            foreach (var category in response.SymbolCategory)
            {
                var assetClass = _assetClassRepository.AssetClasses.GetItemOrDefault(category.AssetClassId) ?? new AssetClass();
                _categories[category.Id] = new SymbolCategory(category.Id, assetClass, category.Name, category.IsDomEnabled) { SortingNumber = (int)category.SortingNumber };
            }

            IsReady = true;
        }

        private void OnServerCommunicatorIsReadyChanged()
        {
            if (!_serverCommunicator.IsReady)
            {
                _categories.Clear();
                IsReady = false;
                return;
            }

            RequestCategories();
        }

        public void Dispose()
        {
            _serverCommunicator.IsReadyChanged -= OnServerCommunicatorIsReadyChanged;
            _assetClassRepository.IsReadyChanged -= RequestCategories;
            _serverCommunicator.UnregisterCallback<ProtoSymbolCategoryListRes>(OnSymbolCategoryListReceived);
        }
    }
}
