/*
 * Declares one parameterless void Start method.
 */
namespace Mobile.Infrastructure.Features
{
    public interface IFeatureBootstrapper
    {
        void Start();
    }
}
