/*
 * Writes selected protobuf bodies to the log as Base64 for UI tests, only when test tools are
 * enabled, UI-test DTO serialization is on and the runtime type is listed.
 */
using System;
using System.Linq;
using Mobile.Domain.Instrumentation;
using Core.Tools.Application.Instrumentation;
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.Connection.Handlers.InboundAndOutbound
{
    public class UITestsRequestResponseLogger
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger("UITestsRequestResponseLogger");

        public static void Log(object body)
        {
            if (!TestTools.AreEnabled)
                return;

            if (!UITestsStrings.SpecificUITestsDtoSerializationOn)
                return;

            var type = body.GetType();
            if (!UITestsStrings.LoggedProtoTypes.Contains(type))
                return;

            using var memoryStream = new System.IO.MemoryStream();
            // Serialized with protobuf-net, so the logged Base64 is the body's protobuf encoding.
            ProtoBuf.Serializer.Serialize(memoryStream, body);
            
            var base64String = Convert.ToBase64String(memoryStream.ToArray());
            _logger.Info(SplitUITestsStringToLines(type.Name + " " + "UITests logged" + Environment.NewLine + "[" + base64String + "]"));
        }

        /// <summary>
        /// Cuts the text into 250-character pieces, each ending with a newline; for example, 600
        /// characters become lines of 250, 250 and 100. Null or empty input is returned unchanged.
        /// </summary>
        static string SplitUITestsStringToLines(string input)
        {
            if (string.IsNullOrEmpty(input))
                return input;

            var maxLength = 250;

            var sb = new System.Text.StringBuilder();

            for (int i = 0; i < input.Length; i += maxLength)
            {
                int chunkLength = Math.Min(maxLength, input.Length - i);
                sb.AppendLine(input.Substring(i, chunkLength));
            }

            return sb.ToString();
        }
    }
}
