/*
 * Troubleshooting snapshot of the push system, named PushSystem, holding the persisted token, the
 * last sent token and the library readiness.
 */
using Mobile.Domain.Application;

namespace Mobile.Infrastructure.Pushes.Troubleshooting
{
    public class PushSystemState : IServiceState
    {
        public PushSystemState()
        {
            Name = "PushSystem";
        }

        public string Name { get; }

        public string PersistedToken { get; set; }

        public string LastSentToken { get; set; }

        public bool PushTokenLibraryIsReady { get; set; }
    }
}
