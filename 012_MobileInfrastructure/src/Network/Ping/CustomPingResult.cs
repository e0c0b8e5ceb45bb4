/*
 * Immutable ping outcome for one address: the number of messages sent, how many got a successful
 * reply, the average round trip in milliseconds and any error texts. Because it is a struct, its
 * default value has a null Address and null ReturnedErrors.
 */
using System.Collections.Generic;

namespace Mobile.Infrastructure.Network.Ping
{
    public readonly struct CustomPingResult
    {
        public CustomPingResult(
            string address,
            int messagesSent,
            int successfulRepliesReceived,
            long averageRoundTripMs,
            IReadOnlyCollection<string> returnedErrors
        )
        {
            MessagesSent = messagesSent;
            SuccessfulRepliesReceived = successfulRepliesReceived;
            AverageRoundTripMs = averageRoundTripMs;
            ReturnedErrors = returnedErrors;
            Address = address;
        }

        public string Address { get; }

        public int MessagesSent { get; }
        public int SuccessfulRepliesReceived { get; }
        public long AverageRoundTripMs { get; }
        public IReadOnlyCollection<string> ReturnedErrors { get; }
    }
}
