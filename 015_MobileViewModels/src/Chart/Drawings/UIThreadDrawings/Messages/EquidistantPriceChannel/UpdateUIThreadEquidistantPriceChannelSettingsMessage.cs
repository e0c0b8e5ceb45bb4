using Core.Tools.System;
using Mobile.Domain.Drawings.Magnet;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.EquidistantPriceChannel;

/// <summary>
/// Сообщение на изменение настроек равноудалённого ценового канала
/// </summary>
/// <param name="DrawingId">
/// Id рисунка
/// </param>
/// <param name="Argb">
/// Цвет рисунка с альфа каналом
/// </param>
/// <param name="OpacityPercent">
/// Непрозрачность
/// </param>
/// <param name="LineDash">
/// Пунктир линии
/// </param>
/// <param name="LineWidth">
/// Ширина линии
/// </param>
/// <param name="ExtendToInfinity">
/// Продлить линию до бесконечности
/// </param>
/// <param name="IsLocked">
/// Заблокировать
/// </param>
/// <param name="MagnetType">
/// Режим магнита
/// </param>
public sealed record UpdateUIThreadEquidistantPriceChannelSettingsMessage
(
    string DrawingId,
    Argb Argb,
    int OpacityPercent,
    int LineDash,
    int LineWidth,
    bool ShowAngle,
    bool ExtendToInfinity,
    bool IsLocked,
    MagnetType MagnetType
) : IUpdateUIThreadDrawingSettingsMessage;
