/*
 * Maps one Trading Central protobuf entry to a TradingCentralTargetData, returning null when the
 * entry itself is null. The three resistance values and three support values each become a
 * three-element array in order 1 to 3. The millisecond timestamp becomes the publish DateTime
 * through UnixTimeFormatHelper, and the title, summary and joined paragraphs form the story. The
 * image is passed on as a URL string, not decoded.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Tools.Time;
using Mobile.Domain.Trading.Signals.TradingCentral;

namespace Mobile.Infrastructure.Server.Trading.Signals.TradingCentral
{
    [Export(typeof(ITradingCentralTargetsTranslator))]
    public class TradingCentralTargetsTranslator : ITradingCentralTargetsTranslator
    {
        public ITradingCentralTargetData? ToDomain(ProtoCIDTradingCentral proto)
        {
            if (proto is null)
            {
                return null;
            }

            decimal[] resistance = new[] { (decimal)proto.Resistance1, (decimal)proto.Resistance2, (decimal)proto.Resistance3 };
            decimal[] support = new[] { (decimal)proto.Support1, (decimal)proto.Support2, (decimal)proto.Support3 };

            DateTime utcPublishTime = UnixTimeFormatHelper.GetDateTimeFromMilliseconds(proto.Timestamp);
            
            TradingCentralTargetStory story = new TradingCentralTargetStory(proto.Title, proto.Summary, GetStoryDetailsSeparatedByBlankLines(proto.Paragraph));

            return new TradingCentralTargetData()
            {
                SymbolAlias = proto.Symbol,
                ResistanceLevels = resistance,
                SupportLevels = support,
                Pivot = (decimal)proto.Pivot,
                UtcPublishTime = utcPublishTime,
                Story = story,
                ImageUrl = proto.Image,
            };
        }

        /// <summary>
        /// Paragraphs are joined with two newlines, so on a platform whose newline is "\n",
        /// paragraphs "A" and "B" become "A\n\nB".
        /// </summary>
        private static string GetStoryDetailsSeparatedByBlankLines(IEnumerable<string> paragraph)
        {
            // It must use blank lines to show indent. Flutter plugin use internally Html and
            // the markup to represent an indent is <p></p>, that means a blank line in plain text.
            return string.Join(Environment.NewLine + Environment.NewLine, paragraph);
        }
    }
}
