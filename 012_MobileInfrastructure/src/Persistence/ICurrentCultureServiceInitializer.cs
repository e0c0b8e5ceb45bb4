/*
 * Contract with one parameterless, void Initialize step for culture setup.
 */
namespace Mobile.Infrastructure.Persistence
{
    public interface ICurrentCultureServiceInitializer
    {
        void Initialize();
    }
}
