/*
 * Adds a single FIX identifier row to a symbol's information list, and only while the current
 * broker configuration reports that the FIX API is available. The list is requested through
 * UpdateProperties at construction and again on every broker configuration change, and Dispose
 * drops that subscription.
 */
using System.Collections.Generic;
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Localization;
using Mobile.Domain.Parameters;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Symbols.Info.Providers.Fix
{
    [Export(InstanceKind.SingleInstancePerObject, typeof(ISymbolFixPropertiesProvider))]
    public class SymbolFixPropertiesProvider : SymbolPropertiesProviderBase, ISymbolFixPropertiesProvider
    {
        private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
        private readonly ISymbolPropertyViewModelFactory _symbolPropertyViewModelFactory;

        public SymbolFixPropertiesProvider(ISymbolContext symbolContext,
            IBrokerConfigurationRepository brokerConfigurationRepository,
            ISymbolPropertyViewModelFactory symbolPropertyViewModelFactory,
            ICurrentCultureService currentCultureService) : base(symbolContext, currentCultureService)
        {
            _symbolPropertyViewModelFactory = symbolPropertyViewModelFactory;
            _brokerConfigurationRepository = brokerConfigurationRepository;
            // The handler is subscribed before the first UpdateProperties so that any later
            // configuration change triggers a rebuild. The repository's event holds a delegate to
            // this instance until Dispose removes it.
            _brokerConfigurationRepository.CurrentBrokerConfigurationChanged += OnCurrentBrokerConfigurationChanged;

            UpdateProperties();
        }

        private void OnCurrentBrokerConfigurationChanged()
        {
            UpdateProperties();
        }

        protected override IEnumerable<ISymbolPropertyViewModel> CreateProperties()
        {
            // When the FIX API is unavailable the sequence is empty and no row appears; the flag
            // is read again on every rebuild.
            if (!_brokerConfigurationRepository.CurrentBrokerConfiguration.IsFixApiAvailable)
            {
                yield break;
            }

            // The label is a fixed literal, and the value is the symbol model's Id turned into a
            // string once, at build time.
            yield return
                _symbolPropertyViewModelFactory.Create(new ConstantValueSource<string>("FIX Symbol ID"),
                    new ConstantValueSource<string>(SymbolModel.Id.ToString()));
        }

        public override void Dispose()
        {
            base.Dispose();
            _brokerConfigurationRepository.CurrentBrokerConfigurationChanged -= OnCurrentBrokerConfigurationChanged;
        }
    }
}
