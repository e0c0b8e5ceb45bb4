/*
 * Declares a method that takes an IndependentSingletonsCollection and returns an array of tasks,
 * so callers can await each started piece separately or all together.
 */
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Application.Startup.Main.IndependentSingletons
{
    public interface IIndependentSingletonsInitializer
    {
        Task[] BeginInitializationAsync(IndependentSingletonsCollection singletonsCollection);
    }
}
