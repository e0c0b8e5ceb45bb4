/*
 * Refreshes copy account balances whenever copying starts, stops or restarts for a follower. The
 * constructor hooks the three events of ICopyingManagementEventSource, and Dispose removes the
 * same handlers. Each event starts a balance request that is not awaited, and any failure is only
 * logged.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Mobile.Domain.Copy.Followers.CopyingManagement;

namespace Mobile.Domain.Copy.Followers.Account
{
    [Export(InstanceKind.Singleton, typeof(ICopyAccountsBalanceUpdatingService))]
    public sealed class CopyAccountsBalanceUpdatingService : ICopyAccountsBalanceUpdatingService, IDisposable
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(CopyAccountsBalanceUpdatingService));

        private readonly ICopyAccountsRepository _copyAccountsRepository;
        private readonly ICopyingManagementEventSource _copyingManagementEventSource;

        public CopyAccountsBalanceUpdatingService(ICopyingManagementEventSource copyingManagementEventSource,
            ICopyAccountsRepository copyAccountsRepository)
        {
            _copyingManagementEventSource = copyingManagementEventSource;
            _copyAccountsRepository = copyAccountsRepository;

            // All three events lead to the same path, so the follower id and deposit do not narrow
            // the refresh; the request is made without them.
            _copyingManagementEventSource.CopyingStarted += OnCopyingStarted;
            _copyingManagementEventSource.CopyingStopped += OnCopyingChanged;
            _copyingManagementEventSource.CopyingRestarted += OnCopyingChanged;
        }

        private void OnCopyingStarted(long followerId, decimal deposit) => OnCopyingChanged(followerId);

        private void OnCopyingChanged(long followerId)
        {
            // The task is discarded, so the event raiser never waits, and events in quick
            // succession can run several requests at once.
            _ = UpdateBalancesAsync();
        }

        private async Task UpdateBalancesAsync()
        {
            try
            {
                await _copyAccountsRepository.RequestBalanceUpdatingAsync(PublicCancellationToken.None);
            }
            catch (Exception exception)
            {
                // This catch keeps a failed request from ending as an unobserved task exception.
                _logger.Error(exception, "Updating copy account balances failed");
            }
        }

        public void Dispose()
        {
            // Removes exactly the handlers added in the constructor, so a disposed service no
            // longer reacts to copying events.
            _copyingManagementEventSource.CopyingStarted -= OnCopyingStarted;
            _copyingManagementEventSource.CopyingStopped -= OnCopyingChanged;
            _copyingManagementEventSource.CopyingRestarted -= OnCopyingChanged;
        }
    }
}
