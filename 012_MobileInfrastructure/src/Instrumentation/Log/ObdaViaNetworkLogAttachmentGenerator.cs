/*
 * Builds a text attachment describing network activity from a rendered log, but only when test
 * tools are enabled. It keeps the lines that mention INetworkActivityLogger and strips two tags
 * from them. It then lists the protobuf request names found in those lines, merging consecutive
 * repeats into one line with a count. Disabled test tools, or any failure, yield the fixed
 * placeholder text.
 */
using System;
using System.Text;
using Core.Tools.Application.Instrumentation;
using System.Text.RegularExpressions;

namespace Mobile.Infrastructure.Instrumentation.Log
{
    public static partial class ObdaViaNetworkLogAttachmentGenerator
    {
        public static string InitializeApplicationState(string log)
        {
            if (!TestTools.AreEnabled)
                return "Network activity log is disabled";

            try
            {
                return GenerateApplicationStateWithNetworkActivity(log);
            }
            catch (Exception)
            {
                return "Network activity log is disabled";
            }
        }

        private static string GenerateApplicationStateWithNetworkActivity(string log)
        {
            var logEntries = log.Split("\n");
            var networkActivityLog = new StringBuilder("\n");
            foreach (var logEntry in logEntries)
            {
                if (logEntry.Contains("INetworkActivityLogger") == true)
                {
                    // Replace removes these tags anywhere in the line, not only at its start.
                    var cleanedEntry = logEntry.Replace("Info|", "").Replace("INetworkActivityLogger|", "");
                    networkActivityLog.AppendLine(cleanedEntry);
                }
            }

            var logString = networkActivityLog.ToString();
            var requestsListLog = GenerateRequestsListLog(logString);

            return
                $">> PROTOBUF REQUESTS LIST:\n{requestsListLog}" +
                $"\n\n>> FULL NETWORK LOG:\n{logString}";
        }

        /// <summary>
        /// Trace for request lines ending in LoginReq, LoginReq, PingReq: the first adds a line
        /// break and its name, the second raises the count to 1, and PingReq first closes the
        /// previous line with " (x2)". The result is a line break, LoginReq (x2), a line break,
        /// then PingReq with no trailing break. Repeats that are not adjacent are listed again.
        /// </summary>
        private static string GenerateRequestsListLog(string log)
        {
            var builder = new StringBuilder();
            
            var logEntries = log.Split("\n");
            var previousRequestName = "";
            var requestCount = 0;
            foreach (var logEntry in logEntries)
            {
                if (logEntry.Contains("Core.Protobuf") == true && logEntry.EndsWith("Req"))
                {
                    var requestName = CutLineToRequestNameRegex().Replace(logEntry, String.Empty);
                    if (previousRequestName == requestName)
                    {
                        requestCount++;
                        continue;
                    }
                    else
                    {
                        if (requestCount > 0)
                        {
                            builder.AppendLine($" (x{requestCount + 1})");
                        }
                        else
                        {
                            builder.AppendLine();
                        }
                        requestCount = 0;                        
                        previousRequestName = requestName;
                        builder.Append($"{requestName}");
                    }
                }
            }
            if (requestCount > 0)
            {
                builder.AppendLine($" (x{requestCount + 1})");
            }

            return builder.ToString();
        }

        /// <summary>
        /// The greedy pattern removes everything up to the last Core.Protobuf plus one following
        /// character, so "… Core.Protobuf.LoginReq" leaves LoginReq; the unescaped dots match any
        /// character.
        /// </summary>
        [GeneratedRegex("^.*Core.Protobuf.")]
        private static partial Regex CutLineToRequestNameRegex();
    }
}
