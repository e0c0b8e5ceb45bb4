/*
 * Extends IFeatureBootstrapper without adding any members of its own.
 */
using Mobile.Infrastructure.Features;

namespace Mobile.Infrastructure.Copy.Bootstrapper
{
    public interface ICopyFeatureBootstrapper : IFeatureBootstrapper
    {
    }
}
