using System.Collections.Generic;
using Core.Tools.Extensions;

namespace Mobile.Infrastructure.Instrumentation.IntelligenceLogging
{
    /// <summary>
    /// Not thread-safe, so callers must serialize access, as ObdaViaService does with its lock.
    /// </summary>
    public class InstanceCounter<T>
    {
        private readonly Dictionary<T, uint> _counterByHashCode = new Dictionary<T, uint>();

        /// <summary>
        /// Returns the count after this call's increment. Entries are never removed.
        /// </summary>
        public uint Count(T instance)
        {
            uint counter = _counterByHashCode.GetOrCreateItem(instance) + 1;
            _counterByHashCode[instance] = counter;
            return counter;
        }
    }
}
