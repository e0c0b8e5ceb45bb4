/*
 * Defers creating the copy feature's event source, monitor and balance-updating service until
 * Start is called. Start forces each Lazy and keeps the instances in fields, so the bootstrapper
 * holds references to them. Until Start runs, none of the three is constructed.
 */
using Core.Container;
using Mobile.Domain.Copy.Followers.Account;
using Mobile.Domain.Copy.Followers.CopyingManagement;
using Mobile.Infrastructure.Analytic.Monitors.Copy;
using Mobile.Infrastructure.Features;
using System;

namespace Mobile.Infrastructure.Copy.Bootstrapper {
    [Export(typeof(ICopyFeatureBootstrapper))]
    public class CopyFeatureBootstrapper : ICopyFeatureBootstrapper {

        private readonly Lazy<ICopyingManagementEventSource> _copyingManagementEventSourceLazy;
        private readonly Lazy<ICopyingManagementMonitor> _copyingManagementMonitorLazy;
        private readonly Lazy<ICopyAccountsBalanceUpdatingService> _copyAccountsBalanceUpdatingServiceLazy;

        private ICopyingManagementEventSource? _copyingManagementEventSource;
        private ICopyAccountsBalanceUpdatingService? _copyAccountsBalanceUpdatingService;
        private ICopyingManagementMonitor? _copyingManagementMonitor;

        public CopyFeatureBootstrapper(Lazy<ICopyingManagementEventSource> copyingManagementEventSourceLazy, Lazy<ICopyingManagementMonitor> copyingManagementMonitorLazy, Lazy<ICopyAccountsBalanceUpdatingService> copyAccountsBalanceUpdatingServiceLazy) {
            _copyingManagementEventSourceLazy = copyingManagementEventSourceLazy;
            _copyingManagementMonitorLazy = copyingManagementMonitorLazy;
            _copyAccountsBalanceUpdatingServiceLazy = copyAccountsBalanceUpdatingServiceLazy;
        }

        public void Start() {
            // The Values are read in this order: event source, then monitor, then balance-updating
            // service. Any side effects of their constructors happen in that sequence. For
            // standard Lazy instances a repeated Start reassigns the same objects.
            _copyingManagementEventSource = _copyingManagementEventSourceLazy.Value;
            _copyingManagementMonitor = _copyingManagementMonitorLazy.Value;
            _copyAccountsBalanceUpdatingService = _copyAccountsBalanceUpdatingServiceLazy.Value;
        }
    }
}
