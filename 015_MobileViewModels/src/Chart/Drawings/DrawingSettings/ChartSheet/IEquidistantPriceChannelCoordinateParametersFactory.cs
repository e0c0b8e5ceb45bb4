/*
 * Contract for building the parameters sheet entries of an equidistant price channel from its
 * main-thread drawing.
 */
using Core.Container;
using Mobile.Domain.Drawings.Selection;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Commands;
using Mobile.Domain.Drawings.EquidistantChannel;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet
{
    public interface IEquidistantPriceChannelCoordinateParametersFactory
    {
        /// <summary>
        /// Returns the entries as an array for the sheet to show in order.
        /// </summary>
        IDrawingParametersSheetParameterViewModel[] CreateParameters(IMainThreadEquidistantPriceChannel equidistantPriceChannel);
    }
}
