
/*
 * Declares one void method, BeginInitializeAsync, that takes no arguments.
 */
namespace Mobile.Infrastructure.Application.Startup.Main
{
    public interface IMainApplicationInitializer
    {
        void BeginInitializeAsync();
    }
}
