using Core.Tools.System;
using Mobile.Domain.Drawings.Magnet;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Ellipse
{
    /// <summary>
    /// Сообщение об обновлении настроек эллипса из UI потока
    /// </summary>
    /// <param name="DrawingId">Id линии</param>
    /// <param name="Argb">ARGB</param>
    /// <param name="LineDash">Тип линии. (value = Внутренний ид LineDash) </param>
    /// <param name="LineWidth">Ширина линии. Значение ширины линии в пикселях 1-100</param>
    /// <param name="OpacityPercent">Прозрачность линии в процентах 5-100</param>
    /// <param name="IsLocked">Признак заблокированности линии</param>
    /// <param name="MagnetType">Сила прилипания</param>
    /// <param name="FillArgb">Цвет заливки ARGB</param>
    /// <param name="FillOpacityPercent">Прозрачность заливки в процентах 5-100</param>
    public sealed record UpdateUIThreadEllipseSettingsMessage(string DrawingId, Argb Argb, int LineDash, int LineWidth, int OpacityPercent, bool IsLocked, MagnetType MagnetType, Argb FillArgb, int FillOpacityPercent) : IUpdateUIThreadDrawingSettingsMessage; 
}
