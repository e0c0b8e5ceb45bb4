/*
 * A palette colour row bound to one colour of a drawing through the getter and setter handed to
 * the base row. It subscribes to the drawing's SettingsChanged in the constructor and re-reads the
 * colour through the getter, so changes made elsewhere show in the row. Dispose removes that
 * subscription. Choosing a custom colour hands this row and its current colour to the custom
 * colour service.
 */
using System;
using Core.Tools.System;
using Mobile.Domain.Drawings;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.ColorPicker;
using Mobile.ViewModels.Dialogs.ColorPicker.Custom;
using Mobile.ViewModels.Dialogs.ColorPicker.Standard.Palette;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings
{
    /// <summary>
    /// The palette colour row of a drawing. It follows the drawing's settings changes made elsewhere
    /// and offers the custom colour picker.
    /// </summary>
    public sealed class ColorRowDrawingParameterViewModel : ColorRowParameterViewModel, INamedParameterViewModel
    {
        private readonly IMainThreadDrawing _drawing;
        private readonly ICustomColorSelectionService _customColorSelectionService;

        public ColorRowDrawingParameterViewModel(IMainThreadDrawing drawing,
            Func<Argb> colorGetter,
            Action<Argb> colorSetter,
            string title,
            IMobileRelayCommandFactory mobileRelayCommandFactory,
            IStandardColorPaletteProvider standardColorPaletteProvider,
            ICustomColorSelectionService customColorSelectionService,
            IColorViewModelFactory drawingSheetSelectableColorViewModelFactory)
            : base(colorGetter, colorSetter, mobileRelayCommandFactory, standardColorPaletteProvider, drawingSheetSelectableColorViewModelFactory)
        {
            _drawing = drawing;
            _customColorSelectionService = customColorSelectionService;
            Name = title;
            // This subscription keeps the row reachable from the drawing until Dispose removes it.
            _drawing.SettingsChanged += OnSettingsChanged;
        }

        public string Name { get; }

        protected override void SelectCustomColor()
        {
            // Passes this row along with the current colour.
            _customColorSelectionService.ShowColorPalette(this, null, Argb);
        }

        private void OnSettingsChanged(IMainThreadDrawing _)
        {
            // The argument is ignored because the row already holds its drawing; the colour is
            // always taken from the getter.
            UpdateSelectedColorFromColorGetter();
        }

        public override void Dispose()
        {
            // Unsubscribe before base disposal so no settings change reaches a disposed row.
            _drawing.SettingsChanged -= OnSettingsChanged;
            base.Dispose();
        }
    }
}
