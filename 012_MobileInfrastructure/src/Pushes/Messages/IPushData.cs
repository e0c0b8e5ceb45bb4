/*
 * Raw push payload, exposed through a get-only string-to-string dictionary property.
 */
using System.Collections.Generic;

namespace Mobile.Infrastructure.Pushes.Messages
{
    public interface IPushData
    {
        IDictionary<string, string> Data { get; }
    }
}
