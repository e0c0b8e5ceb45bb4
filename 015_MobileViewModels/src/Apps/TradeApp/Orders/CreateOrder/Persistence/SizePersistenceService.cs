/*
 * Keeps one order form's size and its stored per-symbol default in step. When the user changes the
 * size, it writes the new size as the default for the symbol and size group. When the size kind
 * source signals a change, it resets the size to the stored default. It creates and owns the size
 * kind source, and Dispose detaches both handlers and disposes that source.
 */
using System;
using Mobile.Domain.Context;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Apps.TradeApp.Orders.Sizes;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence
{
    public class SizePersistenceService : ISizePersistenceService, IDisposable
    {
        private readonly ISymbolDefaultSizeService _defaultSizeService;
        private readonly ISizeContext _sizeContext;
        private readonly IUISizeKindValueSource _sizeKindValueSource;
        private readonly ISymbolContext _symbolContext;

        public SizePersistenceService(
            ISizeContext sizeContext,
            ISymbolContext symbolContext,
            ISymbolDefaultSizeService defaultSizeService,
            Func<ISymbolContext, IUISizeKindValueSource> sizeKindValueSourceFactory)
        {
            _sizeContext = sizeContext;
            _symbolContext = symbolContext;
            _defaultSizeService = defaultSizeService;
            // The size change handler is attached before the size kind source exists. This is
            // possible because that handler does not touch the source.
            _sizeContext.ValueChanged += OnSizeContextValueChanged;
            _sizeKindValueSource = sizeKindValueSourceFactory(_symbolContext);
            _sizeKindValueSource.Invalidated += OnSizeKindInvalidated;
        }

        private ISymbol CurrentSymbolModel
        {
            get { return _symbolContext.Value; }
        }

        /// <summary>
        /// A change of size kind makes the current size invalid, so it is replaced with the stored
        /// default for the symbol and group.
        /// </summary>
        private void OnSizeKindInvalidated()
        {
            _sizeContext.Value = GetDefaultSize();
        }

        private void OnSizeContextValueChanged()
        {
            // Nothing is stored when the size has no group, or when the new value already equals
            // the stored default. This avoids writing back a value that came from the default
            // itself.
            if (_sizeContext.Group == DefaultOrderSizeGroup.none || GetDefaultSize() == _sizeContext.Value)
            {
                return;
            }

            _defaultSizeService.SetDefaultSize(CurrentSymbolModel, _sizeContext.Group, _sizeContext.Value);
        }

        private Size GetDefaultSize()
        {
            return _defaultSizeService.GetDefaultSize(CurrentSymbolModel, _sizeContext.Group);
        }

        public void Dispose()
        {
            _sizeContext.ValueChanged -= OnSizeContextValueChanged;
            _sizeKindValueSource.Invalidated -= OnSizeKindInvalidated;
            _sizeKindValueSource.Dispose();
        }
    }
}
