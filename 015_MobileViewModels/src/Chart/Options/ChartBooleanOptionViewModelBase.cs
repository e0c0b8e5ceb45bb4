/*
 * Base for chart on/off options. The selected state lives in a thread-safe field, seeded once from
 * the supplied getter. The click command inverts that state unless the option is disabled. The
 * field's change callback runs SetValue, then Save, then a property-changed notification.
 * OnOptionsUpdated lets a change made elsewhere be pulled back into IsSelected through the same
 * getter.
 */
using System;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Core.Binding.Core;
using Core.Tools.Threading.SafeFields;

namespace Mobile.ViewModels.Chart.Options
{
    public abstract class ChartBooleanOptionViewModelBase : ViewModel
    {
        private readonly IThreadSafeField<bool> _disabled;
        private readonly Func<bool> _getValue;

        private readonly IThreadSafeField<bool> _isSelectedField;

        protected ChartBooleanOptionViewModelBase(IMobileRelayCommandFactory mobileRelayCommandFactory, Func<bool> getValue)
        {
            _getValue = getValue;
            // _getValue runs here, inside the base constructor, before any subclass constructor
            // body. A getter must therefore not depend on subclass fields.
            _isSelectedField = ThreadSafeFields.CreateMutable(this, _getValue(), OnChanged);
            _disabled = ThreadSafeFields.CreateMutable(this, false);

            // Can-execute depends on IsDisabled, which is why the IsDisabled setter re-raises
            // CanExecuteChanged.
            ClickCommand = mobileRelayCommandFactory.Create(() => IsSelected = !IsSelected, () => !IsDisabled, true);
        }

        public bool IsSelected
        {
            get => _isSelectedField.Get();
            set => _isSelectedField.Set(value, nameof(IsSelected));
        }

        public bool IsDisabled
        {
            get => _disabled.Get();
            set
            {
                _disabled.Set(value, nameof(IsDisabled));

                // Without this call, a bound control would keep showing the command's previous
                // enabled state.
                ClickCommand.RaiseCanExecuteChanged();
            }
        }

        public IMobileCommand ClickCommand { get; }

        protected void OnOptionsUpdated()
        {
            var valueFromGetter = _getValue();

            // The JSON subclass's Save raises OptionsUpdated, which calls back into this method on
            // every subscribed option. This comparison stops an option whose stored value already
            // matches from being set again.
            if (valueFromGetter == IsSelected)
            {
                return;
            }

            IsSelected = valueFromGetter;
        }

        private void OnChanged(bool latestValue)
        {
            // The subclass writes the new value into its store before Save runs, so the save and
            // the broadcast see the updated store.
            SetValue(latestValue);

            Save();

            RaisePropertyChanged(nameof(IsSelected));
        }

        protected abstract void SetValue(bool latestValue);

        protected virtual void Save()
        {
        }

        public override void Dispose()
        {
            ClickCommand.Dispose();
            _isSelectedField.Dispose();
            _disabled.Dispose();
            
            base.Dispose();
        }
    }
}
