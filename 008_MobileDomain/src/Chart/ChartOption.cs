namespace Mobile.Domain.Chart;

/// <summary>
/// Flags enum with no zero member; for example, 0x800 | 0x1000 is 0x1800.
/// </summary>
[Flags]
public enum ChartOption
{
    WatermarkVisible = 0x1,

    ShowAlgolab = 0x2,

    AutoPlaceDrawingsFromContextMenu = 0x4,

    ExperimentalMobileVibrationEnabled = 0x2000,

    ManualDrawingPlacement = 0x800,

    Vibration = 0x1000,

    /// <summary>
    /// Names the option sheets and the drawing set-up dialog use for the same two bits.
    /// </summary>
    ManualDrawingAccessEnabled = ManualDrawingPlacement,
    PointByPointDrawing = ManualDrawingPlacement,
    AlertsVibrationEnabled = Vibration
}
