/*
 * Raises NotEnoughBalance when a server execution event carries an error code that translates to
 * the domain not-enough-balance error. The constructor subscribes to execution events and Dispose
 * unsubscribes, each only when the current broker configuration has the redirect flag enabled.
 * Dispose reads the flag again instead of storing it, so the callback is removed only if the flag
 * is still enabled then.
 */
using System;
using Core.Container;
using Core.Protobuf.Server.Common;
using Core.Tools.Extensions;
using JetBrains.Annotations;
using Mobile.Domain.Connection;
using Mobile.Domain.Parameters;
using Mobile.Infrastructure.Server.Extensions;

namespace Mobile.Infrastructure.Trading
{
    [UsedImplicitly]
    [Export(typeof (INotEnoughBalanceEventSource))]
    public class NotEnoughBalanceEventSource : INotEnoughBalanceEventSource
    {
        private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
        private readonly IServerCommunicator _serverCommunicator;

        public NotEnoughBalanceEventSource(IServerCommunicator serverCommunicator, IBrokerConfigurationRepository brokerConfigurationRepository)
        {
            _serverCommunicator = serverCommunicator;
            _brokerConfigurationRepository = brokerConfigurationRepository;

            if (_brokerConfigurationRepository.CurrentBrokerConfiguration.IsNotEnoughBalanceRedirectEnabled)
            {
                _serverCommunicator.RegisterCallback<ProtoExecutionEvent>(OnProtoExecutionEvent);
            }
        }

        public event Action NotEnoughBalance;

        /// <summary>
        /// The second callback argument is not used. Events without an error code are dropped
        /// before any translation.
        /// </summary>
        private void OnProtoExecutionEvent(ProtoExecutionEvent executionEvent, string __)
        {
            if (String.IsNullOrEmpty(executionEvent.ErrorCode))
            {
                return;
            }

            // The server string code is mapped to the domain ErrorCode enum, and every error other
            // than not-enough-balance is ignored.
            var error = executionEvent.ErrorCode.TranslateToDomain();

            if (error == Domain.Trading.ErrorCode.ERROR_NOT_ENOUGH_BALANCE)
            {
                NotEnoughBalance.Raise();
            }
        }

        public void Dispose()
        {
            if (_brokerConfigurationRepository.CurrentBrokerConfiguration.IsNotEnoughBalanceRedirectEnabled)
            {
                _serverCommunicator.UnregisterCallback<ProtoExecutionEvent>(OnProtoExecutionEvent);
            }
        }
    }
}
