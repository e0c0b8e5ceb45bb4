/*
 * Keeps a nullable decimal in step with a size context shared with other size editors. The
 * starting value is derived from the context's current size through the injected converter. Each
 * edit to Value is turned back into a Size by the subclass and written into the context. Size
 * context changes are pulled back into Value only while the UI size kind source reports the kind
 * this subclass handles, and symbol changes only re-run validation. Dispose removes both event
 * handlers and disposes the owned sources, including PredefinedValues, which it disposes without a
 * null check.
 */
using System;
using System.Collections.Generic;
using Mobile.Domain.Context;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence;
using Mobile.ViewModels.Controls.SizeControl.StakeControl;
using Mobile.ViewModels.ValueSources.Threading;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.Symbols;
using Core.Tools.Threading.SafeFields;

namespace Mobile.ViewModels.Controls.SizeControl
{
    public abstract class AbstractSizeViewModel : ViewModelWithValidation, ISizeValuesViewModel
    {
        private readonly ISizeContext _sizeContext;
        private readonly Func<Size, decimal?> _sizeToValue;
        private readonly IUISizeKindValueSource _uiSizeKindValueSource;
        private readonly IThreadSafeField<decimal?> _value;
        protected readonly ISymbolContext SymbolContext;

        protected AbstractSizeViewModel(ISymbolContext symbolContext,
            Func<Size, decimal?> sizeToValue,
            ISizeContext sizeContext,
            IAbstractValidator abstractValidator,
            Func<ISymbolContext, IUISizeKindValueSource> sizeKindValueSourceFactory,
            Func<ISymbolContext, ISymbolContextSizeConstraintsObserver>
                symbolContextSizeConstraintsObserver,
                    IValidationAdapterFactory validationAdapterFactory)
            : base(abstractValidator, validationAdapterFactory, ValidationMode.OnPropertyChanged)
        {
            SymbolContext = symbolContext;
            // The constraints observer is built per symbol context through the injected factory,
            // and this instance owns it and disposes it in Dispose.
            SymbolContextSizeConstraintsObserver = symbolContextSizeConstraintsObserver(symbolContext);

            _sizeContext = sizeContext;
            _sizeToValue = sizeToValue;

            // This kind source is used only in IsEnabled, to tell whether this editor is the one
            // currently selected.
            _uiSizeKindValueSource = sizeKindValueSourceFactory(SymbolContext);

            // The initial value is computed from the current Size before any handler is attached.
            // OnValueChanged is passed as the field's change callback, so later Set calls can push
            // new values into the size context.
            _value = ThreadSafeFields.CreateMutable<decimal?>(this, CalculateValue(), OnValueChanged);

            SymbolContext.ValueChanged += OnSymbolChanged;
            // Both subscriptions must be undone in Dispose, because the symbol and size contexts
            // are injected and outlive this view model.
            _sizeContext.ValueChanged += OnSizeKindChanged;
        }

        protected ISymbolContextSizeConstraintsObserver SymbolContextSizeConstraintsObserver { get; }

        protected Size Size
        {
            // The getter is private, so subclasses can write a new Size but can only read the size
            // back through Value.
            private get => _sizeContext.Value;
            set => _sizeContext.Value = value;
        }

        private ISymbol SymbolModel => SymbolContext.Value;

        /// <summary>
        /// The default is the minimum of the current symbol's constraints, and it is recomputed on
        /// every read.
        /// </summary>
        protected decimal DefaultValue => Constraints.Min;

        /// <summary>
        /// This is true only when the displayed UI size kind equals this subclass's kind. For
        /// example, a lots editor ignores context changes while the units editor is shown.
        /// </summary>
        private bool IsEnabled => _uiSizeKindValueSource.Value == GetUISizeKind();

        public abstract string Label { get; }

        public IThreadSafeValueSourceViewModel<IEnumerable<SizeControlItem>> PredefinedValues { get; protected set; }


        public decimal? Value
        {
            get => _value.Get();
            set => _value.Set(value);
        }

        /// <summary>
        /// Constraints are not cached; GetConstraints runs against the current symbol on each
        /// access.
        /// </summary>
        public ISizeConstraints Constraints => GetConstraints(SymbolModel);

        private void OnSizeKindChanged()
        {
            UpdateValue();
        }

        private void UpdateValue()
        {
            // Several editors can share one size context, so only the editor whose kind is
            // currently displayed re-derives its value from the new size.
            if (IsEnabled)
            {
                Value = CalculateValue();
            }
        }

        private decimal? CalculateValue()
        {
            return _sizeToValue(Size);
        }

        protected virtual void OnSymbolChanged()
        {
            RefreshErrors();
        }

        private void OnValueChanged(decimal? latestValue)
        {
            // A null value, such as a cleared input, leaves the context's Size unchanged, so the
            // last valid size is kept.
            if (latestValue.HasValue)
            {
                // The size is rebuilt with the current symbol, so the same number can map to
                // different sizes for different symbols.
                Size = CreateNewSize(latestValue.Value, SymbolModel);
            }
        }

        public override void Dispose()
        {
            // Handlers are removed first so that no context event reaches the object while its
            // sources are being disposed.
            SymbolContext.ValueChanged -= OnSymbolChanged;
            _sizeContext.ValueChanged -= OnSizeKindChanged;
            _uiSizeKindValueSource.Dispose();
            _value.Dispose();
            SymbolContextSizeConstraintsObserver.Dispose();
            PredefinedValues.Dispose();

            base.Dispose();
        }

        protected abstract UISizeKind GetUISizeKind();

        protected abstract ISizeConstraints GetConstraints(ISymbol symbolModel);

        protected abstract Size CreateNewSize(decimal newValue, ISymbol symbolModel);
    }
}
