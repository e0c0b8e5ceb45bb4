/*
 * Builds the coordinate section of the settings sheet for an equidistant price channel: three
 * entries, in order start point, end point and distance. Each entry is a
 * DrawingParametersSheetShapeParameterViewModel that pairs an icon and a
 * SelectedEquidistantPriceChannel value with a delegate that produces its editors. The date and
 * price editors read a point through a getter lambda. They write through a setter lambda that
 * assigns the value and then calls RaisePointsUpdatedFromMainThread. Every lambda captures the
 * channel passed to CreateParameters, so all editors act on that one object.
 */
using Core.Container;
using Mobile.Domain.Drawings.EquidistantChannel;
using Mobile.Domain.Drawings.Selection;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Commands;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet
{
    /// <summary>
    /// The class holds only readonly dependencies set in the constructor, so a shared instance
    /// carries nothing from one CreateParameters call to the next.
    /// </summary>
    [Export(InstanceKind.SingleInstance, typeof(IEquidistantPriceChannelCoordinateParametersFactory))]
    public sealed class EquidistantPriceChannelCoordinateParametersFactory : IEquidistantPriceChannelCoordinateParametersFactory
    {
        /// <summary>
        /// Supplies the date/time, price and distance editors placed inside each entry.
        /// </summary>
        private readonly IDrawingParameterViewModelFactory _drawingParameterViewModelFactory;
        /// <summary>
        /// Passed unchanged to every entry; this class never calls it itself.
        /// </summary>
        private readonly IMobileRelayCommandFactory _mobileRelayCommandFactory;

        public EquidistantPriceChannelCoordinateParametersFactory(
            IDrawingParameterViewModelFactory drawingParameterViewModelFactory,
            IMobileRelayCommandFactory mobileRelayCommandFactory)
        {
            _drawingParameterViewModelFactory = drawingParameterViewModelFactory;
            _mobileRelayCommandFactory = mobileRelayCommandFactory;
        }

        /// <summary>
        /// ToArray runs the iterator once, so each of the three entries is built a single time;
        /// handing back the iterator itself would rebuild the view models on every enumeration.
        /// </summary>
        public IDrawingParametersSheetParameterViewModel[] CreateParameters(IMainThreadEquidistantPriceChannel equidistantPriceChannel)
        {
            return CreateEnumerable(equidistantPriceChannel).ToArray();
        }

        private IEnumerable<IDrawingParametersSheetParameterViewModel> CreateEnumerable(IMainThreadEquidistantPriceChannel equidistantPriceChannel)
        {
            // The editor array comes from a delegate, so a fresh array is built each time the
            // delegate is invoked. The getters read StartPoint when they are called, not when this
            // line runs.
            yield return new DrawingParametersSheetShapeParameterViewModel<IMainThreadEquidistantPriceChannel>(
                _mobileRelayCommandFactory,
                () => new INamedParameterViewModel[]
                {
                    _drawingParameterViewModelFactory.CreateDateTimeParameter(
                        equidistantPriceChannel,
                        () => equidistantPriceChannel.StartPoint.DateTime,
                        value =>
                        {
                            // Assign before raising, so whatever the raise triggers already sees
                            // the new value.
                            equidistantPriceChannel.StartPoint.DateTime = value;
                            equidistantPriceChannel.RaisePointsUpdatedFromMainThread();
                        }),
                    _drawingParameterViewModelFactory.CreatePriceParameter(
                        equidistantPriceChannel,
                        () => equidistantPriceChannel.StartPoint.Price,
                        value =>
                        {
                            // Same write-then-raise order: an editor value of 1.2345 is stored in
                            // StartPoint.Price before the update is raised.
                            equidistantPriceChannel.StartPoint.Price = value;
                            equidistantPriceChannel.RaisePointsUpdatedFromMainThread();
                        })
                },
                SheetDrawingParameterIcon.CoordinateA,
                new SelectedEquidistantPriceChannel(EquidistantPriceChannelSelectedShape.StartPoint),
                equidistantPriceChannel);
            // Mirrors the start entry but binds EndPoint, the CoordinateB icon and the EndPoint
            // selection.
            yield return new DrawingParametersSheetShapeParameterViewModel<IMainThreadEquidistantPriceChannel>(
                _mobileRelayCommandFactory,
                () => new INamedParameterViewModel[]
                {
                    _drawingParameterViewModelFactory.CreateDateTimeParameter(
                        equidistantPriceChannel,
                        () => equidistantPriceChannel.EndPoint.DateTime,
                        value =>
                        {
                            equidistantPriceChannel.EndPoint.DateTime = value;
                            equidistantPriceChannel.RaisePointsUpdatedFromMainThread();
                        }),
                    _drawingParameterViewModelFactory.CreatePriceParameter(
                        equidistantPriceChannel,
                        () => equidistantPriceChannel.EndPoint.Price,
                        value =>
                        {
                            equidistantPriceChannel.EndPoint.Price = value;
                            equidistantPriceChannel.RaisePointsUpdatedFromMainThread();
                        })
                },
                SheetDrawingParameterIcon.CoordinateB,
                new SelectedEquidistantPriceChannel(EquidistantPriceChannelSelectedShape.EndPoint),
                equidistantPriceChannel);
            // CreateDistancePipsParameter receives only the channel, so reading and writing the
            // distance happen inside that factory, not in lambdas here; isSingleParameter is true
            // to match the one-element array.
            yield return new DrawingParametersSheetShapeParameterViewModel<IMainThreadEquidistantPriceChannel>(
                _mobileRelayCommandFactory,
                () => new INamedParameterViewModel[]
                {
                    _drawingParameterViewModelFactory.CreateDistancePipsParameter(equidistantPriceChannel)
                },
                SheetDrawingParameterIcon.Distance,
                new SelectedEquidistantPriceChannel(EquidistantPriceChannelSelectedShape.Distance),
                equidistantPriceChannel,
                isSingleParameter: true);
        }
    }
}
