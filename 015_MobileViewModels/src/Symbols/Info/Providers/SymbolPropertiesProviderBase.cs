using System;
using System.Collections.Generic;
using System.Linq;
using Mobile.Domain.Context;
using Mobile.Domain.Localization;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Symbols.Info.Providers
{
    /// <summary>
    /// Base of the providers of a symbol's details rows. The rows are built by CreateProperties
    /// for the symbol in the context; a symbol change or update and a language change ask the
    /// reader to read them again.
    /// </summary>
    public abstract class SymbolPropertiesProviderBase : ISymbolPropertiesProvider, ICurrentCultureChangedListener
    {
        private readonly ICurrentCultureService _currentCultureService;

        protected SymbolPropertiesProviderBase(ISymbolContext symbolContext, ICurrentCultureService currentCultureService)
        {
            SymbolContext = symbolContext;
            _currentCultureService = currentCultureService;

            SymbolContext.ValueChanged += OnSymbolContextChanged;
            SymbolContext.Updated += OnSymbolContextChanged;
            _currentCultureService.CurrentCultureChangedEvent.AddListener(this);
        }

        protected ISymbolContext SymbolContext { get; }

        protected ISymbol SymbolModel => SymbolContext.Value;

        public IEnumerable<ISymbolPropertyViewModel> Properties => CreateProperties().ToList();

        public event Action PropertiesChanged;

        protected abstract IEnumerable<ISymbolPropertyViewModel> CreateProperties();

        /// <summary>
        /// By default the rows are rebuilt from the updated symbol.
        /// </summary>
        protected virtual void OnSymbolModelUpdated()
        {
            UpdateProperties();
        }

        protected void UpdateProperties()
        {
            PropertiesChanged?.Invoke();
        }

        public void OnCurrentCultureChanged()
        {
            UpdateProperties();
        }

        private void OnSymbolContextChanged()
        {
            OnSymbolModelUpdated();
        }

        public virtual void Dispose()
        {
            SymbolContext.ValueChanged -= OnSymbolContextChanged;
            SymbolContext.Updated -= OnSymbolContextChanged;
            _currentCultureService.CurrentCultureChangedEvent.RemoveListener(this);
        }
    }
}
