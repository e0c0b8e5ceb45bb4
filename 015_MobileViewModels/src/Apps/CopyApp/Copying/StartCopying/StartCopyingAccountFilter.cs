/*
 * Decides whether a trader account may be picked when starting to copy, and tells listeners when
 * that answer may have changed. The constructor hooks RaiseChanged to the plants repository's
 * item, readiness and account-update events and to the strategy context's update event. Consumers
 * react to Changed by calling MatchesTheFilter again, and Dispose detaches the same four handlers.
 */
using System;
using System.Linq;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Account;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Repositories.Collections.Filtering;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying
{
    /// <summary>
    /// Фильтр, используемый в <see cref="StartCopyingWithMultiplierViewModel{TState}"/> для выбора cid-счета 
    /// </summary>
    [Export(InstanceKind.Singleton, new[] { typeof(IStartCopyingAccountFilter) })]
    public sealed class StartCopyingAccountFilter : IStartCopyingAccountFilter, IDisposable
    {
        private readonly IParentAccountsPlantsRepository _parentAccountsPlantsRepository;
        private readonly IStrategyContext _strategyContext;

        public StartCopyingAccountFilter(IParentAccountsPlantsRepository parentAccountsPlantsRepository, IStrategyContext strategyContext)
        {
            _parentAccountsPlantsRepository = parentAccountsPlantsRepository;
            _strategyContext = strategyContext;
            _parentAccountsPlantsRepository.Items.Changed += RaiseChanged;
            _parentAccountsPlantsRepository.IsReadyChanged += RaiseChanged;
            _parentAccountsPlantsRepository.AnyAccountUpdated += RaiseChanged;
            _strategyContext.Updated += RaiseChanged;
        }

        public bool MatchesTheFilter(ICIdTraderAccount account)
        {
            // Until the repository is ready, every account fails, so the selection stays empty
            // until IsReadyChanged raises Changed.
            if (!_parentAccountsPlantsRepository.IsReady)
                return false;

            if (account.AccountType == AccountType.Demo || account.AccountType == AccountType.Sandbox)
                return false;

            if (account.IsLimitedRisk)
                return false;

            // SingleOrDefault throws if two items share the plant id; no match yields null, which
            // rejects the account below.
            var plantWithLastTrades = _parentAccountsPlantsRepository.Items.SingleOrDefault(i => i.PlantId == account.PlantId);

            if (plantWithLastTrades == null)
                return false;

            if (plantWithLastTrades.PlantStatus == Domain.Copy.PlantStatuses.PlantStatus.Recommend)
                return false;

            // A Provider plant passes only when no strategy details are set or they name the same
            // plant; for example, details with PlantId 7 and an account on Provider plant 9 give
            // false.
            if (_strategyContext.Value?.Details is not null && _strategyContext.Value.Details.PlantId != plantWithLastTrades.PlantId && plantWithLastTrades.PlantStatus == Domain.Copy.PlantStatuses.PlantStatus.Provider)
                return false;

            return true;
        }

        public event Action Changed;

        private void RaiseChanged()
        {
            Changed.Raise();
        }

        // Detaches exactly the handlers attached in the constructor, so Changed stops firing after
        // disposal.
        public void Dispose()
        {
            _parentAccountsPlantsRepository.Items.Changed -= RaiseChanged;
            _parentAccountsPlantsRepository.IsReadyChanged -= RaiseChanged;
            _parentAccountsPlantsRepository.AnyAccountUpdated -= RaiseChanged;
            _strategyContext.Updated -= RaiseChanged;
        }
    }
}
