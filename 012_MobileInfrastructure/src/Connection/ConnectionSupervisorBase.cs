/*
 * Keeps one named connection's tumbler switch in step with an IConnectionAllowanceService. The
 * constructor subscribes to AllowanceChanged and applies the current allowance at once. Every
 * later change turns the switch on when a connection is allowed and off otherwise. Dispose removes
 * the subscription.
 */
using System;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Connection;
using Mobile.Infrastructure.Connection.Trade;
using Mobile.Infrastructure.Server.Connections;

namespace Mobile.Infrastructure.Connection {
    public abstract class ConnectionSupervisorBase : IDisposable {
        
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger();

        private readonly IConnectionAllowanceService _connectionAllowanceService;
        private readonly string _connectionName;
        private readonly IConnectionTumblerSwitch _connectionTumblerSwitch;

        protected ConnectionSupervisorBase(string connectionName, IConnectionTumblerSwitch connectionTumblerSwitch, IConnectionAllowanceService connectionAllowanceService) {
            _connectionName             = connectionName;
            _connectionTumblerSwitch    = connectionTumblerSwitch;
            _connectionAllowanceService = connectionAllowanceService;
            // Subscribing before the first UpdateConnection call means an allowance change raised
            // after construction is still handled.
            _connectionAllowanceService.AllowanceChanged += UpdateConnection;
            // Without this call the switch would stay in its previous state until the first
            // AllowanceChanged event.
            UpdateConnection();
        }

        /// <summary>
        /// Reads IsConnectionAllowed on each call instead of caching it, because AllowanceChanged
        /// carries no value. The log line records the name and the value seen.
        /// </summary>
        private void UpdateConnection() {
            _logger.Info($"Update {_connectionName}, IsConnectionAllowed = {_connectionAllowanceService.IsConnectionAllowed}");
            if (_connectionAllowanceService.IsConnectionAllowed) {
                ResumeConnectionIfNeeded();
            }
            else {
                ExecuteDisconnect();
            }
        }

        private void ResumeConnectionIfNeeded() {
            _connectionTumblerSwitch.TurnOn();
        }

        private void ExecuteDisconnect() {
            // InternetUnavailable is passed whatever made the allowance false, including any extra
            // conditions a subclass adds to IsConnectionAllowed.
            _connectionTumblerSwitch.TurnOff(DisconnectReason.InternetUnavailable);
        }

        public void Dispose() {
            _connectionAllowanceService.AllowanceChanged -= UpdateConnection;
        }
    }
}
