/*
 * Turns each provider event pushed by the server into one of three events: Created or Updated
 * carry a translated domain provider, and Deleted carries only the provider id. The server
 * subscription lasts from construction until Dispose.
 */
using System;
using Core.Container;
using Core.Protobuf.JavaMirror.Messages;
using Core.Tools.Extensions;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Infrastructure.Translators;

namespace Mobile.Infrastructure.Repositories.Copy.StrategyProviders
{
    [Export(InstanceKind.Singleton, typeof(IStrategyProviderStateEventsObserver))]
    public class StrategyProviderStateEventsObserver : IStrategyProviderStateEventsObserver
    {
        private readonly IDisposable _strategyProviderEventSubscription;
        private readonly IStrategyProviderTranslator _translator;

        public StrategyProviderStateEventsObserver(ICIdCommunicator cIdCommunicator,
                                                   IStrategyProviderTranslator translator)
        {
            _translator = translator;

            _strategyProviderEventSubscription =
                cIdCommunicator.RegisterCallback<ProtoJMProviderEvent>(OnStrategyProviderUpdatedEventReceived);
        }

        public event Action<IStrategyProvider> Created;
        public event Action<IStrategyProvider> Updated;
        public event Action<long> Deleted;

        /// <summary>
        /// Each raised provider is a newly translated object, not a cached one; the cache merges it
        /// into its own instance. An action value outside the three known ones throws inside this
        /// callback.
        /// </summary>
        private void OnStrategyProviderUpdatedEventReceived(ProtoJMProviderEvent strategyProviderEvent, string cmdId)
        {
            switch (strategyProviderEvent.Action)
            {
                case ProtoCHStrategyProviderUpdateAction.CreateAction:
                    Created.Raise(_translator.ToDomain(strategyProviderEvent.StrategyProvider));
                    break;
                case ProtoCHStrategyProviderUpdateAction.DeleteAction:
                    // Deletion needs no translation, so only the id from the embedded provider
                    // message is passed on.
                    Deleted.Raise(strategyProviderEvent.StrategyProvider.StrategyProviderId);
                    break;
                case ProtoCHStrategyProviderUpdateAction.UpdateAction:
                    Updated.Raise(_translator.ToDomain(strategyProviderEvent.StrategyProvider));
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public void Dispose()
        {
            _strategyProviderEventSubscription.Dispose();
        }
    }
}
