/*
 * Inclusive range test that accepts the edges in either order, e.g. 5 is between 10 and 1.
 */
namespace Mobile.ViewModels.Chart.Extensions
{
    public static class DoubleExtensions
    {
        public static bool IsBetween(this double number, double oneEdge, double anotherEdge) =>
            number >= oneEdge && number <= anotherEdge ||
            number <= oneEdge && number >= anotherEdge;
    }
}
