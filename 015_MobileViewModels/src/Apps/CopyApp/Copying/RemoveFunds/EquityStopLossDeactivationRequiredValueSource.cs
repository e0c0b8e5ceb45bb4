/*
 * Computes, off a follower and a requested amount, whether removing that amount needs the equity
 * stop loss to be deactivated, and exposes the answer as a nullable bool value source. A singleton
 * factory holds the funds management service and pairs it with a caller's follower provider and
 * amount source in each new value source. The value source recalculates whenever the follower
 * provider or the service becomes ready, the follower item changes, or the amount source is
 * invalidated. The calculation is asynchronous, and a version counter lets only the most recently
 * started calculation publish its result.
 */
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.FundsManagement;
using Mobile.Domain.Repositories;
using Mobile.Domain.ValueSources;
using Core.Tools.Threading;
using Core.Tools.Cancellation;
using Core.Tools;
using Mobile.Domain.Repositories.Collections;
using System;
using Core.Container;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.RemoveFunds
{
    /// <summary>
    /// Creates value sources bound to one follower provider and one amount source; the
    /// implementation adds the funds management service itself.
    /// </summary>
    public interface IEquityStopLossDeactivationRequiredValueSourceFactory
    {
        IEquityStopLossDeactivationRequiredValueSource Create(
            IRepositoryItemProvider<IFollower> followerProvider,
            IValueSource<decimal> amountValueSource);
    }

    /// <summary>
    /// Value is null until a calculation has completed.
    /// </summary>
    public interface IEquityStopLossDeactivationRequiredValueSource : IValueSourcePerDependency<bool?>;

    /// <summary>
    /// Registered as a singleton; each Create call returns a new, independent value source, so
    /// nothing is shared between callers except the service.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IEquityStopLossDeactivationRequiredValueSourceFactory))]
    public class EquityStopLossDeactivationRequiredValueSourceFactory : IEquityStopLossDeactivationRequiredValueSourceFactory
    {
        #region Fields

        private readonly IFollowerFundsManagementService _followerFundsManagementService;

        #endregion

        #region Construction

        public EquityStopLossDeactivationRequiredValueSourceFactory(
            IFollowerFundsManagementService followerFundsManagementService)
        {
            _followerFundsManagementService = followerFundsManagementService;
        }

        #endregion

        #region Implementation

        public IEquityStopLossDeactivationRequiredValueSource Create(
            IRepositoryItemProvider<IFollower> followerProvider,
            IValueSource<decimal> amountValueSource) =>
            new EquityStopLossDeactivationRequiredValueSource(
                followerProvider,
                amountValueSource,
                _followerFundsManagementService);

        #endregion
    }

    public class EquityStopLossDeactivationRequiredValueSource :
        AbstractValueSource<bool?>, IEquityStopLossDeactivationRequiredValueSource
    {
        #region Fields

        private readonly IValueSource<decimal> _amountValueSource;
        private readonly IFollowerFundsManagementService _followerFundsManagementService;
        private readonly IRepositoryItemProvider<IFollower> _followerProvider;

        /// <summary>
        /// Last published answer; it stays null until the first calculation completes and keeps its
        /// previous value when a later call stops at the readiness check.
        /// </summary>
        private bool? _value;
        /// <summary>
        /// Incremented by each calculation that passes the readiness check, so an older calculation
        /// can tell that a newer one has started.
        /// </summary>
        private int _calculationVersion;

        #endregion

        #region Construction

        public EquityStopLossDeactivationRequiredValueSource(
            IRepositoryItemProvider<IFollower> followerProvider,
            IValueSource<decimal> amountValueSource,
            IFollowerFundsManagementService followerFundsManagementService) : base(ThreadKind.Ui)
        {
            _followerProvider = followerProvider;
            // Each of these events reruns the whole calculation against the current follower and
            // amount.
            _followerProvider.IsReadyChanged += CalculateValue;
            _followerProvider.ItemUpdatedOrReplaced += CalculateValue;

            _amountValueSource = amountValueSource;
            _amountValueSource.Invalidated += OnAmountValueSourceInvalidated;

            _followerFundsManagementService = followerFundsManagementService;
            _followerFundsManagementService.IsReadyChanged += CalculateValue;

            // Runs once after all handlers are attached, so a value is produced at once if every
            // input is already ready; otherwise a later ready event starts it.
            CalculateValue();
        }

        #endregion

        #region Properties

        public override bool? Value { get { return _value; } }

        #endregion

        #region Implementation

        private async void CalculateValue()
        {
            // Without a ready provider and service and a present follower there is nothing to
            // calculate, so the call returns without touching _value or the version.
            if (!_followerProvider.IsReady
                || !_followerFundsManagementService.IsReady
                || _followerProvider.Item is null)
                return;

            var follower = _followerProvider.Item;
            // Example: calls 1 and 2 start in turn and get versions 1 and 2; when call 1's await
            // ends, _calculationVersion is 2, so call 1's result is dropped.
            var version = ++_calculationVersion;

            // The amount is read once, when the calculation starts; a later amount change
            // invalidates the amount source and starts a new calculation.
            var value = await _followerFundsManagementService.CalculateEquityStopLossDeactivationRequiredAsync(
                            follower,
                            _amountValueSource.Value,
                            PublicCancellationToken.None);

            if (version != _calculationVersion)
                return;

            _value = value;
            // Listeners are notified only after _value holds the new result, so they read the
            // fresh answer.
            Invalidate();
        }

        private void OnAmountValueSourceInvalidated() => CalculateValue();

        /// <summary>
        /// Detaches the same four handlers the constructor attached, so the follower provider,
        /// amount source and service stop calling into this instance.
        /// </summary>
        public void Dispose()
        {
            _followerProvider.IsReadyChanged -= CalculateValue;
            _followerProvider.ItemUpdatedOrReplaced -= CalculateValue;
            _amountValueSource.Invalidated -= OnAmountValueSourceInvalidated;
            _followerFundsManagementService.IsReadyChanged -= CalculateValue;
        }

        #endregion
    }
}
