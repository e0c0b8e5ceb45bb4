/*
 * Seven optional target prices, each a nullable double, so any single target can be missing
 * without the others.
 */
namespace Mobile.Domain.Autochartist
{
    public interface IFibonacciAutochartistTargets
    {
        double? Target3 { get; }
        double? Target5 { get; }
        double? Target6 { get; }
        double? Target7 { get; }
        double? Target10 { get; }
        double? Target12 { get; }
        double? Target16 { get; }
    }
}
