/*
 * A single parameterless, synchronous Start call for the push system.
 */
namespace Mobile.Infrastructure.Pushes
{
    public interface IPushSystemBootstrapper
    {
        void Start();
    }
}
