using Core.Binding.Core;
using System;
using System.Collections.Generic;
using Mobile.Domain.Drawings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters
{
    /// <summary>
    /// An icon entry of the drawing parameters sheet for one of the drawing's settings. Tapping it shows the parameters
    /// it contains, which are created on first use; what the entry shows is read again when the drawing's settings change.
    /// </summary>
    public class DrawingParametersSheetParameterViewModel : ViewModel, IDrawingParametersSheetParameterViewModel
    {
        private readonly Func<IParameterViewModel[]> _createParameters;
        private readonly IMainThreadDrawing _drawing;
        private IParameterViewModel[] _parameters;
        private bool _isSelected;

        public DrawingParametersSheetParameterViewModel(IMobileRelayCommandFactory mobileRelayCommandFactory,
            Func<IParameterViewModel[]> createParameters,
            SheetDrawingParameterIcon icon,
            IMainThreadDrawing drawing,
            bool isGroupStarter = false)
        {
            _createParameters = createParameters;
            _drawing = drawing;
            Icon = icon;
            IsGroupStarter = isGroupStarter;
            TapCommand = mobileRelayCommandFactory.Create(OnTapped);
            _drawing.SettingsChanged += OnSettingsChanged;
        }

        public SheetDrawingParameterIcon Icon { get; }

        public bool IsGroupStarter { get; }

        public IMobileCommand TapCommand { get; }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        public IReadOnlyList<IParameterViewModel> ContainedParameters => _parameters ??= _createParameters();

        public event Action<IDrawingParametersSheetParameterViewModelBase> Tapped;

        /// <summary>
        /// The drawing's settings changed: the properties the entry shows are raised again.
        /// </summary>
        protected virtual void OnSettingsChanged()
        {
        }

        private void OnSettingsChanged(IMainThreadDrawing _) => OnSettingsChanged();

        private void OnTapped() => Tapped?.Invoke(this);

        public override void Dispose()
        {
            _drawing.SettingsChanged -= OnSettingsChanged;
            TapCommand.Dispose();
            if (_parameters is not null)
            {
                foreach (var parameter in _parameters)
                {
                    parameter.Dispose();
                }
            }

            base.Dispose();
        }
    }
}
