/*
 * Converts item sequences to and from a single protobuf message holding the items and a protection
 * string. The message is written with a fixed 32-bit length prefix, and Read expects that same
 * prefix style.
 */
using Core.Container;
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.IO;

namespace Mobile.Infrastructure.Repositories.Caching
{
    [Export(typeof(Server.Repositories.Caching.IProtoFileStorage<>))]
    public class ProtoFileStorage<TProtoObject>
        : Server.Repositories.Caching.IProtoFileStorage<TProtoObject>
    {
        [ProtoContract(Name = "ProtoItemsContainer")]
        public class ProtoItemsContainer
        {
            /// <summary>
            /// Member numbers 2 and 3 define the stored layout, so changing them makes previously
            /// written cache bytes deserialize wrongly.
            /// </summary>
            [ProtoMember(2, Name = @"Items", DataFormat = DataFormat.Default)]
            public List<TProtoObject> Items { get; } = new ();

            [ProtoMember(3, IsRequired = false, Name = @"ProtectionData", DataFormat = DataFormat.Default)]
            public string?                ProtectionData { get; set; }
        }

        public Server.Repositories.Caching.CacheReadResult<TProtoObject> Read(byte[] archive)
        {
            using var memoryStream = new MemoryStream(archive);
            // The prefix style must match the one used in Write, or the length header is misread.
            var items = ThreadSafeProtoSerializer.DeserializeWithLengthPrefix<ProtoItemsContainer>(memoryStream, PrefixStyle.Fixed32);

            return new Server.Repositories.Caching.CacheReadResult<TProtoObject>(items.Items.ToArray(), items.ProtectionData);
        }

        public byte[] Write(IEnumerable<TProtoObject> protoObjects, string protectionData)
        {
            var container = new ProtoItemsContainer
            {
                ProtectionData = protectionData
            };
            container.Items.AddRange(protoObjects);

            using var memoryStream = new MemoryStream();
            ThreadSafeProtoSerializer.SerializeWithLengthPrefix(memoryStream, container, PrefixStyle.Fixed32);

            // GetBuffer returns the stream's internal buffer without copying, and it may be longer
            // than the bytes written. The Fixed32 length prefix is what tells Read where the
            // message ends.
            return memoryStream.GetBuffer();
        }
    }
}
