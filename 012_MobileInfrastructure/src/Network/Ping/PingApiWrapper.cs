/*
 * Pings one address a given number of times, one after another, and reports the outcome through a
 * single task. PingAddressAsync creates a Ping and a TaskCompletionSource, and its local functions
 * share the status list, the round-trip list and the attempt counter. StartPing sends one request,
 * and PingOnCompleted records the reply, then either sends the next request or builds the
 * CustomPingResult. Cancellation and errors end the task early and dispose the Ping first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Core.Tools.Application.Instrumentation.Log;
using Core.Container;
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.Network.Ping
{
    [Core.Container.Export(Core.Container.InstanceKind.Singleton, typeof(IPingApiWrapper))]
    public class PingApiWrapper: IPingApiWrapper
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(PingApiWrapper));
        
        public Task<CustomPingResult> PingAddressAsync(string address, int times, TimeSpan eachAttemptTimeout, IPublicCancellationToken publicCancellationToken)
        {
            var ping = new System.Net.NetworkInformation.Ping();
            var taskCompletionSource = new TaskCompletionSource<CustomPingResult>();
            var statuses = new List<IPStatus>(times);
            var roundTrips = new List<long>(times);
            var attempts = 0;
            
            ping.PingCompleted += PingOnCompleted;

            StartPing();
            
            return taskCompletionSource.Task;

            void ClearAndCancel()
            {
                ping.Dispose();
                taskCompletionSource.TrySetCanceled();
            }

            void StartPing()
            {
                _logger.Info("Sending ping: " + address);
                try
                {
                    // The per-attempt timeout is converted to whole milliseconds, with any
                    // fraction dropped.
                    ping.SendAsync(address, (int)eachAttemptTimeout.TotalMilliseconds, _payload);
                }
                catch (InvalidOperationException e) when (e.Message == "Operation has been cancelled")
                {
                    // An InvalidOperationException with exactly this message is treated as
                    // cancellation. Any other send failure faults the task without another
                    // attempt.
                    ClearAndCancel();
                }
                catch (Exception e)
                {
                    taskCompletionSource.SetException(e);
                }
            }

            void PingOnCompleted(object sender, PingCompletedEventArgs args)
            {
                // The caller's token is checked only when a reply arrives, so a cancellation takes
                // effect after the attempt in flight completes.
                if (publicCancellationToken.IsCanceled || args.Cancelled)
                {
                    ClearAndCancel();
                    return;
                }
                
                if (args.Error is {} exception)
                {
                    ping.Dispose();
                    taskCompletionSource.SetException(exception);
                    return;
                }

                // An attempt is counted only after the error and cancellation checks. A completion
                // without a Reply still counts as an attempt but adds no status.
                attempts++;
                if (args.Reply is {} reply)
                {
                    var status = reply.Status; 
                    statuses.Add(status);
                    if (status == IPStatus.Success)
                    {
                        var roundTrip = args.Reply.RoundtripTime;
                        
                        _logger.Info($"Ping {address} successful. Roundtrip time: {roundTrip.ToString()} ms");
                        roundTrips.Add(roundTrip);
                    }
                    else
                    {
                        _logger.Info($"Ping {address} failed. Status: {status}");
                    }
                }
                
                // With times set to 0, one ping is still sent, because this check comes after the
                // first reply. The result then reports 0 attempts.
                var mustRepeat = attempts < times;
                if (mustRepeat)
                {
                    StartPing();
                }
                else
                {
                    ping.PingCompleted -= PingOnCompleted;
                    var countOfSuccessful = statuses.Count(status => status == IPStatus.Success);
                    // For example, with times 5 and three successes at 20, 30 and 41 ms, the
                    // average is 30.33 and is reported as 30. The two failure statuses are listed
                    // by name.
                    var averageRoundTrip = roundTrips.Count > 0 ? roundTrips.Average() : 0; 
                    var customPingResult = new CustomPingResult(address, times, countOfSuccessful, (long)averageRoundTrip,
                        statuses.Where(s => s != IPStatus.Success).Select(s => s.ToString()).ToArray());
                    ping.Dispose();
                    taskCompletionSource.SetResult(customPingResult);
                }
            }
        }
        
        /// <summary>
        /// A 64-byte array holding 0 through 63, passed as the third argument to every SendAsync
        /// call.
        /// </summary>
        private readonly byte[] _payload = Enumerable.Range(0, 64).Select(i => (byte)i).ToArray();
    }
}
