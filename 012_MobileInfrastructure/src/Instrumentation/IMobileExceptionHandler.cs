/*
 * Declares one parameterless void Initialize method.
 */
namespace Mobile.Infrastructure.Instrumentation
{
    public interface IMobileExceptionHandler
    {
        void Initialize();
    }
}
