/*
 * Supplies the payload-type mapping built from a fixed list of protobuf map modules.
 */
using System.Linq;
using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Protobuf.Common;
using Core.Protobuf.JavaMirror.Messages;
using Core.Protobuf.Server.Common;

namespace Mobile.Connection
{
	[Export(typeof(IProtoMessageTypesProvider))]
	public class ProtoMessageTypesProvider : IProtoMessageTypesProvider
	{
		private ProtobufTypesMapping _protobufTypesMapping;

		public ProtobufTypesMapping GetMapping()
		{
			// Built on the first call and cached; later calls return the same instance.
			return _protobufTypesMapping ?? (_protobufTypesMapping = new ProtobufTypesMapping(GetModules()));
		}

		private static IProtobufTypesMapModule[] GetModules()
		{
			// Order matters: ProtobufTypesMapping asks modules in this order and takes the first
			// type found, so if two modules knew one payload type, the earlier entry would win.
			return new IProtobufTypesMapModule[]
			{
				new CIDMessagesMapModule(),
				new CommonMessagesMapModule(),
				new CommonModelMessagesMapModule(),
				new CSMessagesMapModule(),
				new HubCloudMessagesMapModule(),
				new JMMessagesMapModule(),
				new ProtoMessageMapModule(),
				new UPMessagesMapModule(),
				new Core.Protobuf.Blotter.BlotterMessagesMapModule(),
				new Core.Protobuf.Blotter.BlotterModelMessagesMapModule(),
				new Core.Protobuf.Social.SocialMessagesMapModule(),
				new Core.Protobuf.Social.SocialModelMessagesMapModule()
			}.ToArray();
		}
	}
}
