/*
 * Holds a push's key-value fields as IPushData, storing the given dictionary reference as is.
 */
using System.Collections.Generic;

namespace Mobile.Infrastructure.Pushes.Messages
{
    public class PushData : IPushData
    {
        public PushData(IDictionary<string, string> data)
        {
            Data = data;
        }

        public IDictionary<string, string> Data { get; }
    }
}
