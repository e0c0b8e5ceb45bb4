/*
 * Holds the last loaded flag dictionary as a root memento, starting empty so lookups made before
 * any load find nothing instead of a null.
 */
using System.Collections.Generic;
using Mobile.Domain.Persistence;

namespace Mobile.Infrastructure.Analytic.Amplitude
{
    public class AmplitudeFlagsMemento : IRootMemento
    {
        public Dictionary<string, string> Flags { get; set; } = new Dictionary<string, string>();
    }
}
