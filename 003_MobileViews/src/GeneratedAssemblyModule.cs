/*
 * Registers the chart drawing renderers, their parameter factories and the trend bar drawer
 * factory with StrongInject, each mapped to the interface that consumers ask for. The empty class
 * body carries no logic: the Register attributes alone describe the bindings that a container
 * importing this module can resolve. Two renderer pairs share simple names across the Drawings and
 * Drawings.DrawingCrosshair namespaces, and both namespaces are imported here, so those entries
 * spell out fully qualified names to pick the right implementation and interface.
 */
using Mobile.ViewModels.Chart.Panels.Drawings;
using Mobile.Views.Drawings;
using Mobile.Views.Drawings.DrawingCrosshair;
using Mobile.Views.Drawings.ShapeRenderers;
using Mobile.Views.TrendBars;
using StrongInject;

// ReSharper disable once InconsistentNaming
namespace Mobile.Views;

// Four registrations use Scope.InstancePerDependency: DrawingCrosshairRenderer, the
// DrawingCrosshair horizontal and vertical line renderers, and RiskRewardHorizontalLineRenderer.
// Each consumer of those gets its own new instance. Every other entry is Scope.SingleInstance, so
// one object per container is shared by every consumer, and any state such a renderer keeps is
// shared too. Changing a scope changes that sharing. Adding a renderer means adding a Register
// line here, or its interface cannot be resolved from this module.
[Register(typeof(ArrowLineRenderer), Scope.SingleInstance, typeof(IArrowLineRenderer))]
[Register(typeof(BeamRenderer), Scope.SingleInstance, typeof(IBeamRenderer))]
[Register(typeof(BubbleShapeRenderer), Scope.SingleInstance, typeof(IBubbleShapeRenderer))]
[Register(typeof(AxisAuraRenderer), Scope.SingleInstance, typeof(IAxisAuraRenderer))]
[Register(typeof(DrawingCrosshairRenderer), Scope.InstancePerDependency, typeof(IDrawingCrosshairRenderer))]
[Register(typeof(Mobile.Views.Drawings.DrawingCrosshair.HorizontalLineRenderer), Scope.InstancePerDependency,
    typeof(Mobile.Views.Drawings.DrawingCrosshair.IHorizontalLineRenderer))]
[Register(typeof(RiskRewardHorizontalLineRenderer), Scope.InstancePerDependency, typeof(IRiskRewardHorizontalLineRenderer))]
[Register(typeof(Mobile.Views.Drawings.DrawingCrosshair.VerticalLineRenderer), Scope.InstancePerDependency,
    typeof(Mobile.Views.Drawings.DrawingCrosshair.IVerticalLineRenderer))]
[Register(typeof(DrawingRenderer), Scope.SingleInstance, typeof(IDrawingRenderer))]
[Register(typeof(EllipseRenderer), Scope.SingleInstance, typeof(IEllipseRenderer))]
[Register(typeof(EquidistantPriceChannelAdditionalLineRenderer), Scope.SingleInstance,
    typeof(IEquidistantPriceChannelAdditionalLineRenderer))]
[Register(typeof(EquidistantPriceChannelRenderer), Scope.SingleInstance, typeof(IEquidistantPriceChannelRenderer))]
[Register(typeof(FibonacciArcLevelRenderer), Scope.SingleInstance, typeof(IFibonacciArcLevelRenderer))]
[Register(typeof(FibonacciArcRenderer), Scope.SingleInstance, typeof(IFibonacciArcRenderer))]
[Register(typeof(FibonacciExpansionRenderer), Scope.SingleInstance, typeof(IFibonacciExpansionRenderer))]
[Register(typeof(FibonacciFanRenderer), Scope.SingleInstance, typeof(IFibonacciFanRenderer))]
[Register(typeof(FibonacciLevelRenderer), Scope.SingleInstance, typeof(IFibonacciLevelRenderer))]
[Register(typeof(FibonacciRetracementRenderer), Scope.SingleInstance, typeof(IFibonacciRetracementRenderer))]
[Register(typeof(FibonacciTimezonesLevelRenderer), Scope.SingleInstance, typeof(IFibonacciTimezonesLevelRenderer))]
[Register(typeof(FibonacciTimezonesRenderer), Scope.SingleInstance, typeof(IFibonacciTimezonesRenderer))]
[Register(typeof(Mobile.Views.Drawings.HorizontalLineRenderer), Scope.SingleInstance, typeof(Mobile.Views.Drawings.IHorizontalLineRenderer))]
[Register(typeof(LineParametersFactory), Scope.SingleInstance, typeof(ILineParametersFactory))]
[Register(typeof(ObliqueLevelsRenderer), Scope.SingleInstance, typeof(IObliqueLevelsRenderer))]
[Register(typeof(PitchforkRenderer), Scope.SingleInstance, typeof(IPitchforkRenderer))]
[Register(typeof(RectangleRenderer), Scope.SingleInstance, typeof(IRectangleRenderer))]
[Register(typeof(RiskRewardRenderer), Scope.SingleInstance, typeof(IRiskRewardRenderer))]
[Register(typeof(ArcShapeRenderer), Scope.SingleInstance, typeof(IArcShapeRenderer))]
[Register(typeof(ArrowRender), Scope.SingleInstance, typeof(IArrowRender))]
[Register(typeof(DotShapeRenderer), Scope.SingleInstance, typeof(IDotShapeRenderer))]
[Register(typeof(EllipseFrameRenderer), Scope.SingleInstance, typeof(IEllipseFrameRenderer))]
[Register(typeof(LineAuraRenderer), Scope.SingleInstance, typeof(ILineAuraRenderer))]
[Register(typeof(LineShapeRenderer), Scope.SingleInstance, typeof(ILineShapeRenderer))]
[Register(typeof(PitchforkFrameRenderer), Scope.SingleInstance, typeof(IPitchforkFrameRenderer))]
[Register(typeof(RayShapeRenderer), Scope.SingleInstance, typeof(IRayShapeRenderer))]
[Register(typeof(RectangleFrameRenderer), Scope.SingleInstance, typeof(IRectangleFrameRenderer))]
[Register(typeof(TextFrameRenderer), Scope.SingleInstance, typeof(ITextFrameRenderer))]
[Register(typeof(TextShapeRenderer), Scope.SingleInstance, typeof(ITextShapeRenderer))]
[Register(typeof(ThreePointsPolylineFrameRenderer), Scope.SingleInstance, typeof(IThreePointsPolylineFrameRenderer))]
[Register(typeof(TriangleFrameRenderer), Scope.SingleInstance, typeof(ITriangleFrameRenderer))]
[Register(typeof(TextParametersFactory), Scope.SingleInstance, typeof(ITextParametersFactory))]
[Register(typeof(TextRenderer), Scope.SingleInstance, typeof(ITextRenderer))]
[Register(typeof(ThreePointsLineRenderer), Scope.SingleInstance, typeof(IThreePointsLineRenderer))]
[Register(typeof(TriangleRenderer), Scope.SingleInstance, typeof(ITriangleRenderer))]
[Register(typeof(Mobile.Views.Drawings.VerticalLineRenderer), Scope.SingleInstance, typeof(Mobile.Views.Drawings.IVerticalLineRenderer))]
[Register(typeof(TrendBarDrawerFactory), Scope.SingleInstance, typeof(ITrendBarDrawerFactory))]
public sealed class GeneratedAssemblyModule
{
}
