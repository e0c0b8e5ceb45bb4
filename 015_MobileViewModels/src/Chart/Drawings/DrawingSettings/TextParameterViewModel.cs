/*
 * Edits a text drawing's text through a getter and a setter supplied by the caller, and validates
 * on every property change. Text that is not empty goes to the setter. Empty or null text stays
 * only in this view model and is flagged by the validator, so the drawing keeps its previous text.
 */
using System;
using Core.Tools.Threading.SafeFields;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings
{
    /// <summary>
    /// Edits the text of a text drawing. The text is read once; while it is empty the row shows an
    /// error and the drawing keeps its last text.
    /// </summary>
    public sealed class TextParameterViewModel : ViewModelWithValidation, ITextParameterViewModel
    {
        private readonly Action<string> _setValue;
        private readonly IThreadSafeField<string> _text;

        public TextParameterViewModel(Func<string> getValue, Action<string> setValue, IValidationAdapterFactory validationAdapterFactory)
            : base(new TextParameterViewModelValidator(), validationAdapterFactory, ValidationMode.OnPropertyChanged)
        {
            _setValue = setValue;
            // The getter is called only here, so later changes to the drawing's text are not read
            // back into this row.
            _text = ThreadSafeFields.CreateMutable(this, getValue(), OnTextChanged);
        }

        public string Text
        {
            get => _text.Get();
            set => _text.Set(value);
        }

        private void OnTextChanged(string text)
        {
            // Because of this check, this row never writes an empty or null string to the drawing.
            if (!string.IsNullOrEmpty(text))
            {
                _setValue(text);
            }
        }

        public override void Dispose()
        {
            _text.Dispose();
            base.Dispose();
        }

        private sealed class TextParameterViewModelValidator : MobileValidatorBase<TextParameterViewModel>
        {
            public TextParameterViewModelValidator()
            {
                // Uses the same IsNullOrEmpty test as OnTextChanged, so whenever text is held back
                // the row also shows the error.
                AddRule(nameof(Text), vm => string.IsNullOrEmpty(vm.Text) ? MobileStrings.TheValueShouldNotBeEmpty : NoError);
            }
        }
    }
}
