/*
 * Turns raw push data into an IPush. It reads the event type from the data, finds the creator
 * whose prefixed TypeValue equals it, builds a parser and asks the creator for each text and link.
 * A missing type, an unmatched type or an exception while building the push all yield null instead
 * of an exception. Titles are rearranged depending on the cross-broker build setting.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.BrokerConfiguration;
using Mobile.Domain.Application.Configuration;

namespace Mobile.Infrastructure.Pushes.Messages.Notifications
{
	[Export(InstanceKind.Singleton, typeof(IPushTranslator))]
    public class PushTranslator : IPushTranslator
    {
	    private static readonly ILogger _logger = LoggerFactory.GetClassLogger("PushTranslator");

	    /// <summary>
	    /// Incoming types carry this prefix, while creators declare bare values. For example,
	    /// "NOTIFICATION_PRICE_ALERT" matches PriceAlertPushCreator's "PRICE_ALERT".
	    /// </summary>
	    private const string NotificationTypeNamePrefix = "NOTIFICATION_";

		/// <summary>
		/// Keys are tried in this order, and the first key present in the data decides the type,
		/// even if a later key would have matched a creator.
		/// </summary>
		private readonly List<string> _messageTypeKeys = new List<string> { "eventType", "event_type", "category" };

	    private readonly IBuildConfiguration _buildConfiguration;
	    private readonly IEnumerable<IPushCreator> _notificationFormers;
	    private readonly IPushParserFactory _parserFactory;

	    public PushTranslator(IPushParserFactory parserFactory, IEnumerable<IPushCreator> notificationFormers, IBuildConfiguration buildConfiguration)
	    {
		    _parserFactory = parserFactory;
		    _notificationFormers = notificationFormers;
		    _buildConfiguration = buildConfiguration;
	    }

	    public IPush Translate(IPushData messageData)
	    {
		    // Runs before the parser is created, so data with an unknown or missing type never
		    // builds a parser.
		    var messageFormer = TryFindFormer(messageData);
		    if(messageFormer == null)
			    return null;

		    // Sits outside the try, so any exception from the parser factory reaches the caller
		    // instead of being logged here.
		    var parser = _parserFactory.Create(messageData);
		    try
		    {
			    var (title, subtitle) = GetPushTitles(messageFormer, parser);

			    return new Push(
				    messageFormer.TypeValue,
				    title,
				    subtitle,
				    messageFormer.GetMessageBody(parser),
				    messageFormer.GetDefaultLink(parser),
				    messageFormer.GetFirstActionLink(parser),
				    messageFormer.GetFirstActionTitle(),
				    messageFormer.GetSecondActionLink(parser),
				    messageFormer.GetSecondActionTitle(),
				    parser.AccountLogin,
				    parser.PlantId,
				    parser.ImageUrl,
				    messageFormer.ShowForSelectedAccount);
		    }
		    catch(Exception exception)
		    {
				// Any exception from the creator or the parser while building the push is logged
				// twice: with details at Info level, and as a developer error without them. The
				// push is then dropped.
				_logger.Info(exception, "Failed to translate push message");
				_logger.DevError("Failed to translate push message");
				
			    return null;
		    }
	    }

	    private IPushCreator TryFindFormer(IPushData messageData)
	    {
		    string messageType = null;
		    // Any stops at the first key that TryGetValue finds, leaving that key's value in
		    // messageType; if none of the keys is present, the push is ignored.
		    if (!_messageTypeKeys.Any(key => messageData.Data.TryGetValue(key, out messageType)))
		    {
			    return null;
		    }

			// The comparison uses string ==, which is ordinal and case-sensitive. If several
			// creators share a TypeValue, the first in the injected sequence wins.
			return _notificationFormers.FirstOrDefault(f => NotificationTypeNamePrefix + f.TypeValue == messageType);
	    }

		/// <summary>
		/// Returns the message title alone, with a null subtitle, when cross-broker is NotSupported
		/// or the creator's short broker title is null. Otherwise the short broker title becomes
		/// the title and the message title moves to the subtitle.
		/// </summary>
		private (string title, string subtitle) GetPushTitles(IPushCreator messageFormer, IPushParser parser)
	    {
		    var shortBrokerTitle = messageFormer.GetShortBrokerTitle(parser);
		    var messageTitle = messageFormer.GetMessageTitle(parser);

		    if (_buildConfiguration.CrossBrokerType == CrossBrokerType.NotSupported || shortBrokerTitle == null)
			    return (messageTitle, null);

		    return (shortBrokerTitle, messageTitle);
	    }
    }
}
