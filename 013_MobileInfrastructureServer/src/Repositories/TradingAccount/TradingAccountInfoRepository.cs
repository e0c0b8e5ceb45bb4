/*
 * Keeps the one TradingAccountInfo in step with the trading server and reports when it holds real
 * data. Whenever the communicator becomes ready, a ready-account request goes out. The response is
 * translated by ToValues, written into the account info, position watching starts and the used
 * margin is computed, and only then does IsReady turn true. Trader-updated and deposit/withdraw
 * events are ignored before that point. The used margin is recomputed when the position collection
 * changes, when any watched position updates, or when the total margin calculation type changes.
 * Dispose undoes every subscription made here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;
using Core.Tools.Threading;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Bonuses;
using Mobile.Domain.Connection;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Trading.Positions;
using Mobile.Infrastructure.Server.CreateAccount.Factories;
using Mobile.Infrastructure.Server.Extensions;

namespace Mobile.Infrastructure.Server.Repositories.TradingAccount
{
    /// <summary>
    /// Asks the trading server for the trader once the trading connection is ready, keeps the answer
    /// in one <see cref="TradingAccountInfo"/> and becomes ready. Trader-updated events replace the
    /// values, deposit/withdraw executions move the balance, and the used margin follows the open
    /// positions through the account's margin strategy. A lost connection clears it and makes it not
    /// ready until the next answer.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(ITradingAccountInfoRepository))]
    public sealed class TradingAccountInfoRepository : ReadyStatusProviderBase, ITradingAccountInfoRepository, IDisposable
    {
        /// <summary>
        /// Money fields that come without a digit count are in cents.
        /// </summary>
        private const uint DefaultMoneyDigits = 2;

        private readonly IServerCommunicator _serverCommunicator;
        /// <summary>
        /// Lazy: Value is first read in StartWatchingPositions, so the position repository is
        /// resolved only after the first account answer.
        /// </summary>
        private readonly Lazy<IPositionRepository> _positionRepository;
        private readonly Lazy<IMarginCalculationService> _marginCalculationService;
        private readonly IMarginPerSymbolCalculationStrategyFactory _marginPerSymbolCalculationStrategyFactory;
        /// <summary>
        /// Created once and never replaced; the TradingAccountInfo property always hands out this
        /// same object.
        /// </summary>
        private readonly TradingAccountInfo _tradingAccountInfo = new TradingAccountInfo();
        /// <summary>
        /// Positions whose Updated event this repository is subscribed to. As a set, it prevents a
        /// position from being subscribed twice.
        /// </summary>
        private readonly HashSet<IPosition> _watchedPositions = new HashSet<IPosition>();
        /// <summary>
        /// Set once by the first account answer and never reset, not even on disconnect.
        /// RecalculateUsedMargin and Dispose both depend on it.
        /// </summary>
        private bool _isWatchingPositions;

        public TradingAccountInfoRepository(
            IServerCommunicator serverCommunicator,
            Lazy<IPositionRepository> positionRepository,
            Lazy<IMarginCalculationService> marginCalculationService,
            IMarginPerSymbolCalculationStrategyFactory marginPerSymbolCalculationStrategyFactory)
            : base(ThreadKind.Main)
        {
            _serverCommunicator = serverCommunicator;
            _positionRepository = positionRepository;
            _marginCalculationService = marginCalculationService;
            _marginPerSymbolCalculationStrategyFactory = marginPerSymbolCalculationStrategyFactory;

            // Callbacks first, then the readiness check: a connection that is already ready gets its
            // request now, a later one through IsReadyChanged.
            _serverCommunicator.RegisterCallback<ProtoReadyAccountRes>(OnReadyAccountResponse);
            _serverCommunicator.RegisterCallback<ProtoTraderUpdatedEvent>(OnTraderUpdated);
            _serverCommunicator.RegisterCallback<ProtoExecutionEvent>(OnExecution);
            _serverCommunicator.IsReadyChanged += OnServerCommunicatorIsReadyChanged;

            // Covers a communicator that was already ready before the constructor subscribed to
            // IsReadyChanged.
            if (_serverCommunicator.IsReady)
            {
                RequestTrader();
            }
        }

        public ITradingAccountInfo TradingAccountInfo => _tradingAccountInfo;

        private void OnServerCommunicatorIsReadyChanged()
        {
            // Every transition to ready sends a fresh request, reconnects included. IsReady stays
            // false until the answer is handled.
            if (_serverCommunicator.IsReady)
            {
                RequestTrader();
                return;
            }

            // Disconnected: what was stored belongs to a session that is gone.
            IsReady = false;
            // Clear raises the account info's change events, so subscribers see the reset values.
            // Position watching stays on.
            _tradingAccountInfo.Clear();
        }

        private void RequestTrader()
        {
            // The answer comes back through OnReadyAccountResponse, which was registered in the
            // constructor.
            _serverCommunicator.SendRequest(new ProtoReadyAccountReq());
        }

        private void OnReadyAccountResponse(ProtoReadyAccountRes response, string clientMessageId)
        {
            // An answer without a trader leaves the repository not ready and the stored values
            // untouched.
            if (response.Trader == null)
            {
                return;
            }

            // The order matters. Values go in first so the margin strategy uses the new
            // calculation type. Watching starts before the recalculation because
            // RecalculateUsedMargin returns early while the flag is unset. IsReady is set last so
            // ready listeners find the used margin already computed.
            _tradingAccountInfo.Update(ToValues(response.Trader));
            StartWatchingPositions();
            RecalculateUsedMargin();
            IsReady = true;
        }

        private void OnTraderUpdated(ProtoTraderUpdatedEvent traderUpdatedEvent, string clientMessageId)
        {
            // Before the first answer the event has nothing to update; the answer will carry the
            // same state.
            if (!IsReady || traderUpdatedEvent.Trader == null)
            {
                return;
            }

            // The old type is captured before Update overwrites it. For example, a change from Max
            // to Net triggers a recalculation with the Net strategy, while an unchanged type keeps
            // the current used margin.
            var marginCalculationType = _tradingAccountInfo.TotalMarginCalculationType;
            _tradingAccountInfo.Update(ToValues(traderUpdatedEvent.Trader));
            if (marginCalculationType != _tradingAccountInfo.TotalMarginCalculationType)
            {
                RecalculateUsedMargin();
            }
        }

        private void OnExecution(ProtoExecutionEvent executionEvent, string clientMessageId)
        {
            var depositWithdraw = executionEvent.DepositWithdraw;
            // Ignores execution events that have no deposit/withdraw part, as well as any that
            // arrive before the first account answer.
            if (!IsReady || depositWithdraw == null)
            {
                return;
            }

            // When no digit count is sent, two digits are used, so a raw balance of 123456 stands
            // for 1234.56.
            var moneyDigits = depositWithdraw.ShouldSerializeMoneyDigits() ? depositWithdraw.MoneyDigits : DefaultMoneyDigits;
            // The version is passed as null so BalanceVersion keeps its value; Updated fires only
            // if the balance differs.
            _tradingAccountInfo.UpdateBalance(ProtoMoneyDigitsExtensions.ToMoneyWithPrecision(depositWithdraw.Balance, moneyDigits), null);
        }

        #region used margin

        private void StartWatchingPositions()
        {
            // Runs on every account answer, including after each reconnect, so this guard keeps
            // the Changed subscription to exactly one.
            if (_isWatchingPositions)
            {
                return;
            }

            _isWatchingPositions = true;
            _positionRepository.Value.Positions.Changed += OnPositionsChanged;
            // Changed reports only later changes, so positions that already exist must be
            // subscribed now.
            WatchCurrentPositions();
        }

        private void OnPositionsChanged()
        {
            // The watched set is brought in line with the repository before the total is
            // recomputed.
            WatchCurrentPositions();
            RecalculateUsedMargin();
        }

        /// <summary>
        /// A position's used margin changes in place (margin events, conversion rates), so each open
        /// position is watched, and only while it is in the repository.
        /// </summary>
        private void WatchCurrentPositions()
        {
            // A snapshot list so that Except and the loops below work on one fixed set of
            // positions.
            var positions = _positionRepository.Value.Positions.ToList();
            // ToList is required here: Except enumerates _watchedPositions lazily, and removing
            // from that set while it is being enumerated would throw.
            foreach (var gone in _watchedPositions.Except(positions).ToList())
            {
                gone.Updated -= OnPositionUpdated;
                _watchedPositions.Remove(gone);
            }

            foreach (var position in positions)
            {
                // Add returns false for a position that is already watched, so its handler is
                // never attached twice.
                if (_watchedPositions.Add(position))
                {
                    position.Updated += OnPositionUpdated;
                }
            }
        }

        /// <summary>
        /// The position argument is not used; any single change recomputes the total over all
        /// positions.
        /// </summary>
        private void OnPositionUpdated(IPosition position)
        {
            RecalculateUsedMargin();
        }

        private void RecalculateUsedMargin()
        {
            if (!_isWatchingPositions)
            {
                return;
            }

            // A new strategy is built on every recalculation, always for the account's current
            // calculation type.
            var strategy = _marginPerSymbolCalculationStrategyFactory.Create(_tradingAccountInfo.TotalMarginCalculationType);
            // The whole position collection is passed in. UpdateUsedMargin raises
            // UsedMarginChanged only when the result differs from the stored value.
            var usedMargin = _marginCalculationService.Value.CalculateMargin(_positionRepository.Value.Positions, strategy);
            _tradingAccountInfo.UpdateUsedMargin(usedMargin);
        }

        #endregion

        #region translation

        private TradingAccountInfoValues ToValues(ProtoTrader trader)
        {
            // One digit count applies to every money field of this trader message.
            var moneyDigits = trader.ShouldSerializeMoneyDigits() ? trader.MoneyDigits : DefaultMoneyDigits;
            decimal Money(long value) => ProtoMoneyDigitsExtensions.ToMoneyWithPrecision(value, moneyDigits);
            // An optional field that was not sent becomes null rather than zero, so a missing
            // bonus can be told apart from a bonus of zero.
            decimal? MoneyIfSent(long value, bool isSent) => isSent ? Money(value) : null;

            // Live or Demo comes from the communicator's current account, not from the trader
            // message; with no current account the result is Demo.
            var account = _serverCommunicator.CurrentTraderAccount;
            // RegistrationDate is read as Unix milliseconds in UTC, or default when absent.
            // Leverage arrives in cents, so 10000 becomes 100. BonusConversionType is always
            // Balance, whatever the message holds.
            return new TradingAccountInfoValues
            {
                Login = trader.Login,
                BrokerName = trader.BrokerName,
                Type = account != null && account.IsLive ? EnvironmentType.Live : EnvironmentType.Demo,
                TraderAccountType = trader.AccountType.ToDomain(),
                RegistrationDate = trader.ShouldSerializeRegistrationTimestamp()
                    ? DateTimeOffset.FromUnixTimeMilliseconds(trader.RegistrationTimestamp).UtcDateTime
                    : default,
                Balance = Money(trader.Balance),
                BalanceVersion = trader.BalanceVersion,
                Leverage = trader.LeverageInCents / 100m,
                MarginStopoutLevel = trader.ShouldSerializeMarginStopOutLevel() ? (decimal)trader.MarginStopOutLevel : null,
                NonWithdrawableBonus = MoneyIfSent(trader.NonWithdrawableBonus, trader.ShouldSerializeNonWithdrawableBonus()),
                BonusFromBroker = MoneyIfSent(trader.ManagerBonus, trader.ShouldSerializeManagerBonus()),
                BonusFromPartner = MoneyIfSent(trader.IbBonus, trader.ShouldSerializeIbBonus()),
                BonusConversionRate = (decimal)trader.BonusConversionRate,
                BonusConversionType = BonusConversionType.Balance,
                AccessRights = trader.AccessRights.ToDomainAccessRights(),
                IsLimitedRisk = trader.IsLimitedRisk,
                LimitedRiskMarginCalculationStrategy = ToDomainStrategy(trader.LimitedRiskMarginCalculationStrategy),
                TotalMarginCalculationType = ToDomainMarginType(trader.TotalMarginCalculationType),
                IsFakeSpreadBetting = trader.FakeSpreadBetting,
                IsSwapFree = trader.SwapFree,
                IsPartner = trader.IntroducingBroker,
                IsDealingDesk = trader.DealingDesk,
                AllowWorseGsl = trader.ShouldSerializeAllowWorseGsl() ? trader.AllowWorseGsl : null,
                PriceStreamId = trader.ShouldSerializePriceStreamId() ? trader.PriceStreamId : null,
                GroupId = trader.ShouldSerializeTraderGroupId() ? trader.TraderGroupId : null,
                SendOwnStatement = trader.SendOwnStatement,
            };
        }

        /// <summary>
        /// The trader message uses every member of the server enum, the plain margin modes included
        /// (TotalMarginCalculationTypeExtensions.ToDomain covers only the others).
        /// </summary>
        private static TotalMarginCalculationType ToDomainMarginType(ProtoTotalMarginCalculationType type) => type switch
        {
            ProtoTotalMarginCalculationType.MAX => TotalMarginCalculationType.Max,
            ProtoTotalMarginCalculationType.SUM => TotalMarginCalculationType.Sum,
            ProtoTotalMarginCalculationType.NET => TotalMarginCalculationType.Net,
            _ => type.ToDomain(),
        };

        /// <summary>
        /// Every value other than the two GSL-based ones maps to ByLeverage, including values this
        /// code does not name.
        /// </summary>
        private static LimitedRiskMarginCalculationStrategy ToDomainStrategy(ProtoLimitedRiskMarginCalculationStrategy strategy) => strategy switch
        {
            ProtoLimitedRiskMarginCalculationStrategy.ACCORDING_TO_GSL => LimitedRiskMarginCalculationStrategy.StopLoss,
            ProtoLimitedRiskMarginCalculationStrategy.ACCORDING_TO_GSL_AND_LEVERAGE => LimitedRiskMarginCalculationStrategy.Combined,
            _ => LimitedRiskMarginCalculationStrategy.ByLeverage,
        };

        #endregion

        public void Dispose()
        {
            // Removes every server hook the constructor added, so no callback reaches a disposed
            // repository.
            _serverCommunicator.IsReadyChanged -= OnServerCommunicatorIsReadyChanged;
            _serverCommunicator.UnregisterCallback<ProtoReadyAccountRes>(OnReadyAccountResponse);
            _serverCommunicator.UnregisterCallback<ProtoTraderUpdatedEvent>(OnTraderUpdated);
            _serverCommunicator.UnregisterCallback<ProtoExecutionEvent>(OnExecution);

            // Position subscriptions exist only after watching has started. Checking the flag also
            // avoids resolving the lazy position repository just to unsubscribe.
            if (_isWatchingPositions)
            {
                _positionRepository.Value.Positions.Changed -= OnPositionsChanged;
                foreach (var position in _watchedPositions)
                {
                    position.Updated -= OnPositionUpdated;
                }

                _watchedPositions.Clear();
            }
        }
    }
}
