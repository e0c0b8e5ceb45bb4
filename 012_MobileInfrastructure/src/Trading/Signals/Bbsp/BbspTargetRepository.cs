/*
 * Hands out reference-counted targets keyed by symbol alias. The counter builds a missing target
 * through CreateTarget, which starts its load in the background and returns at once. The load
 * waits for the lazily resolved loader to be ready, asks it for that one alias and copies the
 * matching data into the target. Any failure is logged and leaves the target as it was built.
 */
using System;
using System.Linq;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Extensions;
using Mobile.Domain.ReferenceCounter;
using Mobile.Domain.Trading.Signals.Bbsp;

namespace Mobile.Infrastructure.Trading.Signals.Bbsp
{
    /// <summary>
    /// One shared target per symbol alias, alive while someone holds it. A new target is loaded from the server once the
    /// loader is ready; it stays not ready until the server sends its data.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IBbspTargetRepository))]
    public sealed class BbspTargetRepository : IBbspTargetRepository
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(BbspTargetRepository));

        private readonly Lazy<IBbspTargetLoader> _loader;
        private readonly IReferenceCounter<string, BbspTarget> _targets;

        public BbspTargetRepository(IReferenceCounterFactory referenceCounterFactory, Lazy<IBbspTargetLoader> loader)
        {
            _loader = loader;
            _targets = referenceCounterFactory.Create<string, BbspTarget>(CreateTarget);
        }

        public IRW<IBbspTarget> GetSingleTarget(string symbolAlias)
        {
            return _targets.GetOrCreate(symbolAlias);
        }

        private BbspTarget CreateTarget(string symbolAlias)
        {
            var target = new BbspTarget(symbolAlias);
            // Not awaited, so GetOrCreate never waits for the server; LoadAsync catches its own
            // exceptions.
            LoadAsync(target).IgnoreResult();
            return target;
        }

        private async System.Threading.Tasks.Task LoadAsync(BbspTarget target)
        {
            try
            {
                // Resolved inside the try, so a failure to build the loader is logged too.
                var loader = _loader.Value;
                await loader.ReadyAsync();
                var result = await loader.LoadAsync([target.SymbolAlias], PublicCancellationToken.None);
                // Any result other than Success, or no entry for this alias, leaves the target
                // without data.
                var data = (result as BbspTargetDownloadResult.Success)?.Data
                    .FirstOrDefault(d => d != null && d.SymbolAlias == target.SymbolAlias);
                if (data != null)
                {
                    target.Update(data);
                }
            }
            catch (Exception e)
            {
                _logger.Warn(e, $"Failed to load the BBSP target of {target.SymbolAlias}");
            }
        }
    }
}
