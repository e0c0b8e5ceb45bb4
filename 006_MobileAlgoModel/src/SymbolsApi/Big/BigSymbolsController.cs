/*
 * Combines the settings and subscription controllers into one object, creating both through
 * injected factories with the same dispatcher and provider. Its Tick event forwards add and remove
 * straight to the subscription controller, so handlers fire on each quote change there. Dispose
 * disposes the settings controller first and then the subscription controller.
 */
using System;
using Core.Container;
using Mobile.AlgoModel.Dispatchers;
using Mobile.Domain.Repositories;

namespace Mobile.AlgoModel.SymbolsApi.Big
{
[Export( typeof( IBigSymbolsController ), InstanceKind.Singleton )]
public class BigSymbolsController : IBigSymbolsController
{
    private readonly IBigSymbolSettingsController _symbolSettingsController;
    private readonly IBigSymbolSubscriptionController _symbolSubscriptionController;

    public BigSymbolsController( IMessageDispatcher messageDispatcher,
                                 IBigSymbolProvider bigSymbolProvider,
                                 ILazyLightSymbolRepository lightSymbolRepository,
                                 Func< IMessageDispatcher, IBigSymbolProvider, IBigSymbolSettingsController > symbolSettingsControllerFactory,
                                 Func< IMessageDispatcher, IBigSymbolProvider, IBigSymbolSubscriptionController > symbolSubscriptionControllerFactory )
    {
        _symbolSettingsController = symbolSettingsControllerFactory.Invoke( messageDispatcher, bigSymbolProvider );
        _symbolSubscriptionController = symbolSubscriptionControllerFactory.Invoke( messageDispatcher, bigSymbolProvider );
    }

    /// <summary>
    /// The explicit accessors keep no delegate here. A handler added through this event is stored
    /// by the subscription controller and must be removed through this event or through that
    /// controller.
    /// </summary>
    public event Action Tick
    {
        add => _symbolSubscriptionController.Tick += value;
        remove => _symbolSubscriptionController.Tick -= value;
    }

    public void Dispose()
    {
        _symbolSettingsController.Dispose();
        _symbolSubscriptionController.Dispose();
    }
}
}
