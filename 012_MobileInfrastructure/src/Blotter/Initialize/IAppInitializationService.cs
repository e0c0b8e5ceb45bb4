/*
 * Declares one synchronous, parameterless Initialize method with no return value.
 */
namespace Mobile.Infrastructure.Blotter.Initialize
{
    public interface IAppInitializationService
    {
        void Initialize();
    }
}
