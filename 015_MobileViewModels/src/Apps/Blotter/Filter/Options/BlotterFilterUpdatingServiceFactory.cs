/*
 * Creates blotter filter updating services. Each one gets the shared mutable-filter factory,
 * partial update service and main thread dispatcher, along with the caller's delay and filter.
 */
using System;
using Core.Container;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Blotter.Filter.Update;

namespace Mobile.ViewModels.Apps.Blotter.Filter.Options;

[Export(typeof(IBlotterFilterUpdatingServiceFactory))]
public class BlotterFilterUpdatingServiceFactory : IBlotterFilterUpdatingServiceFactory
{
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    private readonly IMutableFilterFactory _mutableFilterFactory;
    private readonly IBlotterFilterPartialUpdateService _partialUpdateService;

    public BlotterFilterUpdatingServiceFactory(IMutableFilterFactory mutableFilterFactory,
        IBlotterFilterPartialUpdateService partialUpdateService, IMainThreadDispatcher mainThreadDispatcher)
    {
        _mutableFilterFactory = mutableFilterFactory;
        _partialUpdateService = partialUpdateService;
        _mainThreadDispatcher = mainThreadDispatcher;
    }

    /// <summary>
    /// Each call returns a new service that the caller owns and disposes. BlotterFilterViewModel
    /// does this and passes an infinite delay.
    /// </summary>
    public IBlotterFilterUpdatingService Create(TimeSpan delay, IMutableFilter filter) =>
        new BlotterFilterUpdatingService(delay, filter, _mutableFilterFactory, _partialUpdateService, _mainThreadDispatcher);
}
