/*
 * Edits the quick-trade stop loss by reading and writing each setting directly on the stop loss
 * settings service, raising PropertyChanged only when a value actually changes. The trigger method
 * is handled differently: it is held as a selected option in a thread-safe field, and the field's
 * change callback writes the option's value to the service. A picker command lets the user choose
 * among those options. Validation comes from the base class with the injected validator. Dispose
 * releases the command, the field and the option view models it created.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading.Protection;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Controls.ListOption;
using Mobile.ViewModels.Controls.Protections;
using Mobile.ViewModels.PickerPage;
using Mobile.ViewModels.Services.QuickTrade;
using Mobile.ViewModels.Settings.QuickTrade.Validation;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.Settings.QuickTrade
{
    /// <summary>
    /// Edits the stored quick-trade stop loss: on/off, pips, trailing mode and trigger method.
    /// Every change is written straight to the settings service.
    /// </summary>
    [Export(InstanceKind.Transient, typeof(IQuickTradeStopLossViewModel))]
    public sealed class QuickTradeStopLossViewModel : ViewModelWithValidation, IQuickTradeStopLossViewModel
    {
        private readonly IQuickTradeStopLossSettingsService _settingsService;
        /// <summary>
        /// Option view models built once from the factory; the same array is shown by the picker
        /// and disposed with this view model.
        /// </summary>
        private readonly IListOptionViewModelWithValue<OrderTriggerMethod>[] _triggerMethods;
        private readonly IThreadSafeField<IListOptionViewModelWithValue<OrderTriggerMethod>> _selectedTriggerMethod;

        public QuickTradeStopLossViewModel(IQuickTradeStopLossSettingsService settingsService,
            IQuickTradeStopLossViewModelValidator validator,
            IValidationAdapterFactory validationAdapterFactory,
            IOrderTriggerMethodViewModelsFactory orderTriggerMethodViewModelsFactory,
            IPickerNavigationCommandFactory pickerNavigationCommandFactory)
            : base(validator, validationAdapterFactory)
        {
            _settingsService = settingsService;
            // Must be filled before the field below is created, because the field's starting
            // option is picked from this array.
            _triggerMethods = orderTriggerMethodViewModelsFactory.CreateAll();

            // Starts from the stored method; a method with no option falls back to the first one.
            var storedMethod = _settingsService.TriggerMethod;
            // Requires at least one option, since First throws on an empty array when the stored
            // method has no match.
            _selectedTriggerMethod = ThreadSafeFields.CreateMutable(
                this,
                _triggerMethods.FirstOrDefault(m => m.Value == storedMethod) ?? _triggerMethods.First(),
                OnSelectedTriggerMethodChanged);

            // The picker writes the user's pick to SelectedTriggerMethod, whose callback stores
            // it; the options and the current selection are read through the delegates.
            SelectTriggerMethodCommand = pickerNavigationCommandFactory.Create<IListOptionViewModelWithValue<OrderTriggerMethod>>(
                result => SelectedTriggerMethod = result,
                () => MobileStrings.TriggerSide,
                () => TriggerMethods,
                () => SelectedTriggerMethod);
        }

        public bool IsEnabled
        {
            get => _settingsService.IsEnabled;
            set
            {
                // The equality check keeps repeated writes away from the service and suppresses a
                // PropertyChanged that would change nothing.
                if (_settingsService.IsEnabled == value)
                {
                    return;
                }

                _settingsService.IsEnabled = value;
                RaisePropertyChanged();
            }
        }

        public decimal PipsValue
        {
            get => _settingsService.Pips;
            set
            {
                // Example: setting 10 while the service holds 10 returns here; setting 12 stores
                // 12 and raises PropertyChanged for PipsValue.
                if (_settingsService.Pips == value)
                {
                    return;
                }

                _settingsService.Pips = value;
                RaisePropertyChanged();
            }
        }

        public bool IsTrailingStopLoss
        {
            get => _settingsService.IsTrailingStopLoss;
            set
            {
                // The same equality guard as the other settings applies to the trailing flag.
                if (_settingsService.IsTrailingStopLoss == value)
                {
                    return;
                }

                _settingsService.IsTrailingStopLoss = value;
                RaisePropertyChanged();
            }
        }

        public IListOptionViewModelWithValue<OrderTriggerMethod> SelectedTriggerMethod
        {
            get => _selectedTriggerMethod.Get();
            set => _selectedTriggerMethod.Set(value);
        }

        /// <summary>
        /// Exposes the same array that the picker command and Dispose use.
        /// </summary>
        public IEnumerable<IListOptionViewModelWithValue<OrderTriggerMethod>> TriggerMethods => _triggerMethods;

        public IMobileCommand SelectTriggerMethodCommand { get; }

        /// <summary>
        /// No bounds here; the validator reports values out of range.
        /// </summary>
        public decimal? MaxPipsValue => null;

        /// <summary>
        /// As with MaxPipsValue, null puts no lower bound on the editor itself.
        /// </summary>
        public decimal? MinPipsValue => null;

        /// <summary>
        /// The value a new memento starts with.
        /// </summary>
        public decimal PipsDefaultValue { get; } = new QuickTradeStopLossMemento().Pips;

        /// <summary>
        /// Quick-trade settings belong to no symbol, so there are no digits; the control then uses
        /// its own default.
        /// </summary>
        public IThreadSafeValueSourceViewModel<DigitsInfo> DigitsInfoViewModel => null;

        /// <summary>
        /// A null selection leaves the stored method unchanged; the value is written without
        /// comparing it to the stored one.
        /// </summary>
        private void OnSelectedTriggerMethodChanged(IListOptionViewModelWithValue<OrderTriggerMethod> selected)
        {
            if (selected != null)
            {
                _settingsService.TriggerMethod = selected.Value;
            }
        }

        public override void Dispose()
        {
            // Releases what the constructor created before base.Dispose runs.
            SelectTriggerMethodCommand.Dispose();
            _selectedTriggerMethod.Dispose();
            _triggerMethods.DisposeAll();
            base.Dispose();
        }
    }
}
