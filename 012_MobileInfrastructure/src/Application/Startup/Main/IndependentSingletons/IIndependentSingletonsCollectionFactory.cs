/*
 * Declares a parameterless factory that returns an IndependentSingletonsCollection; the contract
 * says nothing about reuse or caching.
 */
namespace Mobile.Infrastructure.Application.Startup.Main.IndependentSingletons
{
    public interface IIndependentSingletonsCollectionFactory
    {
        IndependentSingletonsCollection Create();
    }
}
