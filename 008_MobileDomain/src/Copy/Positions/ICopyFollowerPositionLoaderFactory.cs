/*
 * Creates a position loader for a follower's trader login on a plant.
 */
namespace Mobile.Domain.Copy.Positions
{
    public interface ICopyFollowerPositionLoaderFactory
    {
        ICopyPositionLoader Create(long traderLogin, string plantId);
    }
}
