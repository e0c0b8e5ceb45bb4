/*
 * Tracks which balance-line page is shown and which pages are offered, and steps through them in a
 * fixed order. The current page is read from and written to the memento. The offered set is
 * rebuilt whenever the bonus source or the deposit-asset provider raises its event, and once in
 * the constructor. If a rebuild drops the current page, the first remaining page is selected.
 * Dispose detaches both handlers.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Extensions;
using Mobile.ViewModels.Apps.TradeApp.Bonuses;
using Mobile.ViewModels.Persistence.Mementoes;
using Core.Container;
using Core.Tools.Extensions;
using StrongInject;

namespace Mobile.ViewModels.Controls.BalanceLine
{
    [Export(InstanceKind.Singleton, typeof(IBalanceLineStateManager))]
    public class BalanceLineStateManager : IBalanceLineStateManager, IDisposable
    {
        private readonly IBonusesExistValueSource _bonusesExistValueSource;
        private readonly IDepositAssetProvider _depositAssetProvider;
        private readonly BalanceLineStateMemento _memento;

        /// <summary>
        /// This array sets the display order, and GetStates only filters it. BalancePage is never
        /// hidden, so the filtered array is never empty and First() in ChangeStateIfNeeded has an
        /// element to return.
        /// </summary>
        private readonly BalanceLineState[] _allStates =
        {
            BalanceLineState.BalancePage,
            BalanceLineState.BalanceInUsdPage,
            BalanceLineState.FreeMarginPage,
            BalanceLineState.BonusesPage,
            BalanceLineState.TradingSessionsPage
        };
        
        private BalanceLineState[] _states = System.Array.Empty<BalanceLineState>();

        public BalanceLineStateManager(
            BalanceLineStateMemento memento,
            IBonusesExistValueSource bonusesExistValueSource,
            IDepositAssetProvider depositAssetProvider)
        {
            _memento = memento;
            _bonusesExistValueSource = bonusesExistValueSource;
            _depositAssetProvider = depositAssetProvider;

            _bonusesExistValueSource.Invalidated += RefreshStatesCollection;
            _depositAssetProvider.IsReadyChanged += RefreshStatesCollection;
            
            // This first build replaces the empty initial array, so a memento state that isn't
            // offered is corrected straight away.
            RefreshStatesCollection();
        }

        public BalanceLineState State
        {
            get => _memento.State;
            private set
            {
                if (_memento.State == value)
                {
                    return;
                }

                _memento.State = value;

                Changed.Raise();
            }
        }
        
        public BalanceLineState[] States
        {
            get => _states;
            private set
            {
                // This is a reference comparison. GetStates returns a new array on every call, so
                // each refresh passes this check and raises StatesChanged even when the contents
                // are unchanged.
                if (_states == value)
                {
                    return;
                }

                _states = value;
                
                // This runs after _states is assigned, so it checks against the new set. It can
                // raise Changed before StatesChanged.
                ChangeStateIfNeeded();

                StatesChanged.Raise();
            }
        }
        
        public event Action? StatesChanged; 
        public event Action? Changed;

        public void NextPage()
        {
            // Stepping past the last page wraps to the first: with 4 pages and index 3, (3 + 1) %
            // 4 = 0.
            var index = (States.IndexOf(State) + 1) % States.Length;
            State = States[index];
        }

        public void PreviousPage()
        {
            var index = States.IndexOf(State);
            // Stepping back from the first page wraps to the last: index 0 with 4 pages gives 3.
            var prevIndex = index > 0
                ? index - 1
                : States.Length - 1;

            State = States[prevIndex];
        }

        private BalanceLineState[] GetStates()
        {
            var tabsToHide = new List<BalanceLineState>();

            if (!_bonusesExistValueSource.Value)
            {
                tabsToHide.Add(BalanceLineState.BonusesPage);
            }

            // The USD page is hidden while the deposit asset is not ready, or when the ready asset
            // is named "USD".
            if (_depositAssetProvider.IsNotReady() || (_depositAssetProvider is {IsReady: true, DepositAsset.Name: "USD"}))
            {
                tabsToHide.Add(BalanceLineState.BalanceInUsdPage);
            }
            
            return _allStates.Where(x => !tabsToHide.Contains(x)).ToArray();
        }

        private void ChangeStateIfNeeded()
        {
            if (!States.Contains(State))
            {
                State = States.First();
            }
        }
        
        private void RefreshStatesCollection()
        {
            States = GetStates();
        }
        
        public void Dispose()
        {
            // These remove the same handlers the constructor attached.
            _bonusesExistValueSource.Invalidated -= RefreshStatesCollection;
            _depositAssetProvider.IsReadyChanged -= RefreshStatesCollection;
        }
    }
}
