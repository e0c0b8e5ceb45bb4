/*
 * Loads indicator metadata once, during construction, and keeps only entries whose group is not
 * Invisible. If the provider throws, the error is logged and the list is set to an empty array, so
 * IndicatorMetadatas is assigned whether or not loading succeeds.
 */
using System;
using System.Linq;
using Core.Container;
using Core.Tools;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.TestInstrumentation;
using Mobile.Indicators.Attributes;

namespace Mobile.AlgoModel.Metadata
{
    [Export(typeof(IIndicatorRegistry), InstanceKind.Default)]
    public class IndicatorRegistry : MemoryTrackingObject, IIndicatorRegistry
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(IndicatorRegistry));
        private readonly IMetadataProvider _metadataProvider;

        public IndicatorRegistry(IMetadataProvider metadataProvider)
        {
            _metadataProvider = metadataProvider;
            Initialize();
        }

        public IndicatorMetadata[] IndicatorMetadatas { get; private set; }

        private void Initialize()
        {
            try
            {
                IndicatorMetadatas = _metadataProvider.GetMetadata()
                    .Where(IsIndicatorVisible)
                    .ToArray();
            }
            catch (Exception e)
            {
                // The "Indicators loaded" info line below is written after this fallback as well.
                IndicatorMetadatas = Array.Empty<IndicatorMetadata>();
                _logger.Error(e, "Cannot load indicators' metadata");
            }

            _logger.Info("Indicators loaded");
        }

        private static bool IsIndicatorVisible(IndicatorMetadata indicatorMetadata)
        {
            // Any group other than Invisible counts as visible.
            return indicatorMetadata.Group != IndicatorGroupType.Invisible;
        }
    }
}
