/*
 * Offers three commands that set a drawing's magnet type directly to None, Weak or Strong. After
 * each one, an alert shows the chosen type's display name and icon. CurrentMagnetType is not
 * stored here. It is a calculated field that reads the drawing's MagnetType, and it is recomputed
 * only when the drawing raises SettingsChanged. The displayed value therefore follows the drawing
 * only as far as that event is raised.
 */
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Magnet;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls;
using Mobile.ViewModels.Controls.Alerts;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings
{
    public sealed class MagnetTypeThreeButtonsParameterViewModel : ViewModel, INamedParameterViewModel
    {
        private readonly IAlertMessageService _alertMessageService;
        private readonly IMainThreadDrawing _drawing;
        private readonly ICalculatedField<MagnetType> _magnetTypeField;

        public MagnetTypeThreeButtonsParameterViewModel(IMainThreadDrawing drawing, IAlertMessageService alertMessageService, IMobileRelayCommandFactory mobileRelayCommandFactory)
        {
            _drawing = drawing;
            _alertMessageService = alertMessageService;
            _drawing.SettingsChanged += OnSettingsChanged;

            // The field reports changes under the CurrentMagnetType name, so bindings on that
            // property update when it refreshes.
            _magnetTypeField = CalculatedFields.CreateCalculatedField(this, nameof(CurrentMagnetType), () => _drawing.MagnetType);

            SelectDisabledMagnetCommand = mobileRelayCommandFactory.Create(() => { SetMagnetType(MagnetType.None); });
            SelectWeakMagnetCommand = mobileRelayCommandFactory.Create(() => { SetMagnetType(MagnetType.Weak); });
            SelectStrongMagnetCommand = mobileRelayCommandFactory.Create(() => { SetMagnetType(MagnetType.Strong); });
        }

        public MagnetType CurrentMagnetType => _magnetTypeField.Value;

        public IMobileCommand SelectWeakMagnetCommand { get; }
        public IMobileCommand SelectStrongMagnetCommand { get; }
        public IMobileCommand SelectDisabledMagnetCommand { get; }

        public string Name => MobileStrings.Magnet;

        /// <summary>
        /// Refresh re-runs the getter. Without this handler, the property would keep the value read
        /// at construction.
        /// </summary>
        private void OnSettingsChanged(IMainThreadDrawing a) => _magnetTypeField.Refresh();

        /// <summary>
        /// The drawing is written first and the alert is shown afterwards. The alert appears on
        /// every command run, even when that type was already selected.
        /// </summary>
        private void SetMagnetType(MagnetType magnetType)
        {
            _drawing.MagnetType = magnetType;
            _alertMessageService.ShowAlert(magnetType.ToDisplayName(), magnetType.ToAlertIcon());
        }

        /// <summary>
        /// Unsubscribes before disposing the commands, so SettingsChanged cannot refresh the field
        /// of a disposed view model.
        /// </summary>
        public override void Dispose()
        {
            _drawing.SettingsChanged -= OnSettingsChanged;
            SelectDisabledMagnetCommand.Dispose();
            SelectWeakMagnetCommand.Dispose();
            SelectStrongMagnetCommand.Dispose();

            base.Dispose();
        }
    }
}
