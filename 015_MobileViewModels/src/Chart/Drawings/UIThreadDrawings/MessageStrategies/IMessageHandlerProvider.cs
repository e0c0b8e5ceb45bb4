/*
 * Looks up the message handler for a given UIThreadDrawingType value.
 */
using System;
using Core.Container;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

public interface IMessageHandlerProvider
{
    IDrawingTypeMessageHandler GetHandler(UIThreadDrawingType drawingType);
}
