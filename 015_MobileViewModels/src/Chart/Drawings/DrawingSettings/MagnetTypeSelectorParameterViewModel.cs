/*
 * Lets the user pick a drawing's magnet type from a single-choice dialog. The current type lives
 * in a thread-safe field seeded from the drawing. Setting the field calls OnMagnetTypeChanged,
 * which copies the value to the drawing. When the drawing raises SettingsChanged, its type is
 * copied back into the field. The dialog command assigns the field only when the dialog succeeds,
 * so cancelling leaves both the field and the drawing unchanged.
 */
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Magnet;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Services.Dialogs;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings
{
    public sealed class MagnetTypeSelectorParameterViewModel : ViewModel, INamedParameterViewModel
    {
        private readonly IDialogService _dialogService;
        private readonly IMainThreadDrawing _drawing;
        private readonly IThreadSafeField<MagnetType> _magnetType;

        public MagnetTypeSelectorParameterViewModel(IMainThreadDrawing drawing,
            IDialogService dialogService,
            IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory)
        {
            _drawing = drawing;
            _dialogService = dialogService;
            _drawing.SettingsChanged += OnSettingsChanged;

            // The change callback receives no argument and reads CurrentMagnetType back, so the
            // field must already hold the new value when it runs.
            _magnetType =
                ThreadSafeFields.CreateMutable(this, _drawing.MagnetType, OnMagnetTypeChanged);

            ChooseTypeCommand = asyncMobileRelayCommandFactory.Create(ShowTypeDialog);
        }

        /// <summary>
        /// Builds a new array of every enum value on each read; the dialog uses this as its list of
        /// options.
        /// </summary>
        public MagnetType[] MagnetTypes => EnumExtensions.GetValues<MagnetType>();

        public IAsyncMobileRelayCommand ChooseTypeCommand { get; }

        public MagnetType CurrentMagnetType
        {
            get => _magnetType.Get();
            set => _magnetType.Set(value);
        }

        public string Name => MobileStrings.Magnet;

        private void OnMagnetTypeChanged() => _drawing.MagnetType = CurrentMagnetType;

        /// <summary>
        /// The event argument is ignored; the type is read from the drawing held in _drawing.
        /// </summary>
        private void OnSettingsChanged(IMainThreadDrawing a) => CurrentMagnetType = _drawing.MagnetType;

        private async Task ShowTypeDialog()
        {
            // The dialog preselects the current type and labels each option with ToDisplayName.
            // The final string is a fixed key passed to the dialog service.
            var dialogResult = await _dialogService.ShowSingleChoiceItemsDialogAsync(MobileStrings.Type,
                MagnetTypes,
                CurrentMagnetType,
                value => value.ToDisplayName(),
                "MagnetTypeSelectorDialog");

            if (dialogResult.IsSuccess)
                CurrentMagnetType = dialogResult.Value;
        }

        /// <summary>
        /// Detaching from SettingsChanged first stops the drawing from writing into the field after
        /// it is disposed.
        /// </summary>
        public override void Dispose()
        {
            _drawing.SettingsChanged -= OnSettingsChanged;
            ChooseTypeCommand.Dispose();
            _magnetType.Dispose();
            base.Dispose();
        }
    }
}
