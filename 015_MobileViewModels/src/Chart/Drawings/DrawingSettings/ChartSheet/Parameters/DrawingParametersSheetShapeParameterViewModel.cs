/*
 * A sheet entry bound to one SelectedShape value of a drawing. TapCommand raises Tapped with the
 * entry itself, leaving any reaction to subscribers. Setting IsSelected to true pushes that shape
 * selection to the drawing on the main thread. ContainedParameters builds its parameter view
 * models on first read and keeps them. Dispose releases the command and, only if they were ever
 * built, those parameters.
 */
using Core.Binding.Core;
using System;
using System.Collections.Generic;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Selection;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters
{
    /// <summary>
    /// A sheet entry for one point (or other shape) of a drawing. Tapping it selects that shape on
    /// the chart and shows its parameters, which are created on first use.
    /// </summary>
    public sealed class DrawingParametersSheetShapeParameterViewModel<TDrawing> : ViewModel, IDrawingParametersSheetParameterViewModel
        where TDrawing : IMainThreadDrawing
    {
        private readonly Func<IParameterViewModel[]> _createParameters;
        /// <summary>
        /// The selection sent to the drawing when this entry becomes selected.
        /// </summary>
        private readonly SelectedShape _selectedShape;
        private readonly TDrawing _drawing;
        /// <summary>
        /// Stays null until ContainedParameters is first read.
        /// </summary>
        private IParameterViewModel[] _parameters;
        private bool _isSelected;

        public DrawingParametersSheetShapeParameterViewModel(IMobileRelayCommandFactory mobileRelayCommandFactory,
            Func<IParameterViewModel[]> createParameters,
            SheetDrawingParameterIcon icon,
            SelectedShape selectedShape,
            TDrawing drawing,
            bool isGroupStarter = false,
            bool isSingleParameter = false)
        {
            _createParameters = createParameters;
            _selectedShape = selectedShape;
            _drawing = drawing;
            Icon = icon;
            IsGroupStarter = isGroupStarter;
            IsSingleParameter = isSingleParameter;
            TapCommand = mobileRelayCommandFactory.Create(OnTapped);
        }

        public SheetDrawingParameterIcon Icon { get; }

        public bool IsGroupStarter { get; }

        /// <summary>
        /// True when the entry holds one field (such as a distance) rather than a time and price pair.
        /// </summary>
        public bool IsSingleParameter { get; }

        public IMobileCommand TapCommand { get; }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // An unchanged value returns early, so the drawing is not asked to reselect and no
                // notification fires.
                if (_isSelected == value)
                {
                    return;
                }

                _isSelected = value;
                // Only selecting reaches the drawing; setting false clears this entry's flag but
                // leaves the drawing's selection as it is.
                if (value)
                {
                    _drawing.SetSelectedShapeFromMainThread(_selectedShape);
                }

                RaisePropertyChanged(nameof(IsSelected));
            }
        }

        /// <summary>
        /// The first read calls the factory, and later reads return the same array.
        /// </summary>
        public IReadOnlyList<IParameterViewModel> ContainedParameters => _parameters ??= _createParameters();

        public event Action<IDrawingParametersSheetParameterViewModelBase> Tapped;

        /// <summary>
        /// With no subscribers a tap does nothing.
        /// </summary>
        private void OnTapped() => Tapped?.Invoke(this);

        public override void Dispose()
        {
            TapCommand.Dispose();
            // If ContainedParameters was never read, no parameters exist and there is nothing to
            // dispose.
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
