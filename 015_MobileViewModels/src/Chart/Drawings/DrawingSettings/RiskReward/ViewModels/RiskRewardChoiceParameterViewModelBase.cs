/*
 * Provides the shared machinery for risk/reward rows that offer a fixed set of options. Each
 * option view model carries a value, a title and a command that sets the row's Value. The row
 * keeps the chosen value in a thread-safe field and writes it to the drawing through the
 * subclass's WriteValue. It then marks as selected each option whose value equals Value. A
 * SettingsChanged event from the drawing rereads the value through ReadValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Binding.Core;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward.ViewModels
{
    /// <summary>
    /// One option of a risk/reward choice row; its command makes it the row's value.
    /// </summary>
    public sealed class RiskRewardChoiceOptionViewModel<T> : ViewModel, IRiskRewardChoiceOptionViewModel
    {
        private bool _isSelected;

        public RiskRewardChoiceOptionViewModel(T value, string title, IMobileCommand selectCommand)
        {
            Value = value;
            Title = title;
            SelectCommand = selectCommand;
        }

        public T Value { get; }

        public string Title { get; }

        public IMobileCommand SelectCommand { get; }

        public bool IsSelected
        {
            get => _isSelected;
            // SetProperty raises the change notice so the option's selected state updates in the
            // view.
            set => SetProperty(ref _isSelected, value);
        }

        public override void Dispose()
        {
            // The option owns its command and disposes it, and the row disposes the options.
            SelectCommand.Dispose();
            base.Dispose();
        }
    }

    /// <summary>
    /// A row of a risk/reward drawing offering a few fixed options. Value is read from the drawing,
    /// a change is written back, and a change of the drawing made elsewhere is shown again.
    /// </summary>
    public abstract class RiskRewardChoiceParameterViewModelBase<T> : ViewModel, IRiskRewardChoiceParameterViewModel
    {
        private readonly IThreadSafeField<T> _value;

        protected RiskRewardChoiceParameterViewModelBase(IMainThreadRiskRewardDrawing drawing, string title,
            IMobileRelayCommandFactory mobileRelayCommandFactory, params (T Value, string Title)[] options)
        {
            Drawing = drawing;
            Name = title;
            // The options are built before _value exists, but their commands only set Value when
            // they run, and by then the field is in place.
            Options = options
                .Select(option => new RiskRewardChoiceOptionViewModel<T>(option.Value, option.Title,
                    mobileRelayCommandFactory.Create(() => Value = option.Value)))
                .ToArray();
            // ReadValue is abstract and is called from the base constructor, so an override runs
            // before the subclass constructor body. It must not rely on fields that its own
            // constructor sets; it can use Drawing, which is set above.
            _value = ThreadSafeFields.CreateMutable(this, ReadValue(), OnValueChanged);
            // Marks the option that matches the initial value; for example, Reward is marked when
            // the drawing's mode is Reward.
            UpdateSelectedOption();
            Drawing.SettingsChanged += OnDrawingChanged;
        }

        public string Name { get; }

        public IReadOnlyList<RiskRewardChoiceOptionViewModel<T>> Options { get; }

        IReadOnlyList<IRiskRewardChoiceOptionViewModel> IRiskRewardChoiceParameterViewModel.Options => Options;

        public T Value
        {
            get => _value.Get();
            set => _value.Set(value);
        }

        protected IMainThreadRiskRewardDrawing Drawing { get; }

        protected abstract T ReadValue();

        protected abstract void WriteValue(T value);

        /// <summary>
        /// This is protected so that subclasses can route their own drawing events, such as a mode
        /// change, to the same refresh.
        /// </summary>
        protected void OnDrawingChanged(IMainThreadDrawing _) => Value = ReadValue();

        private void OnValueChanged(T value)
        {
            // The value is compared with the drawing so that a value just read from it is not
            // written back, and the selection is updated either way.
            if (!EqualityComparer<T>.Default.Equals(ReadValue(), value))
            {
                WriteValue(value);
            }

            UpdateSelectedOption();
        }

        private void UpdateSelectedOption()
        {
            foreach (var option in Options)
            {
                // Default equality is used, so if two options share a value, both show as
                // selected.
                option.IsSelected = EqualityComparer<T>.Default.Equals(option.Value, Value);
            }
        }

        public override void Dispose()
        {
            // The handler is removed first, so no refresh reaches the options or the field after
            // they are disposed.
            Drawing.SettingsChanged -= OnDrawingChanged;
            foreach (var option in Options)
            {
                option.Dispose();
            }

            _value.Dispose();
            base.Dispose();
        }
    }
}
