
/*
 * Empty interface with no members; it exists as a type name.
 */
namespace Mobile.Infrastructure.Blotter.Bootstrapper;

public interface IBlotterLazyFeatureLoader
{
}
