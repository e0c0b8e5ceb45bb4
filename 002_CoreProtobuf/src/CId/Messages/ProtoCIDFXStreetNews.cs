/*
 * Protobuf-net message of four optional string fields, each backed by a nullable field so that
 * "never set" differs from "set to empty". The getters turn an unset field into an empty string.
 * The ShouldSerialize methods let protobuf-net leave unset fields out when writing. Log passes all
 * four values to a log builder.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages
{
    /// <summary>
    /// A news article of the feed: title, picture, summary and the article itself as HTML.
    /// </summary>
    [ProtoContract()]
    public class ProtoCIDFXStreetNews : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        private string __pbn__Title;
        [ProtoMember(1, Name = @"title")]
        public string Title
        {
            // For example, after ResetTitle the backing field is null. Title then reads as an
            // empty string, ShouldSerializeTitle returns false, and field 1 is left out of the
            // output.
            get => __pbn__Title ?? "";
            set => __pbn__Title = value;
        }
        public bool ShouldSerializeTitle() => __pbn__Title != null;
        public void ResetTitle() => __pbn__Title = null;

        private string __pbn__ImageUrl;
        [ProtoMember(2, Name = @"imageUrl")]
        public string ImageUrl
        {
            get => __pbn__ImageUrl ?? "";
            set => __pbn__ImageUrl = value;
        }
        public bool ShouldSerializeImageUrl() => __pbn__ImageUrl != null;
        public void ResetImageUrl() => __pbn__ImageUrl = null;

        private string __pbn__Summary;
        [ProtoMember(3, Name = @"summary")]
        public string Summary
        {
            get => __pbn__Summary ?? "";
            set => __pbn__Summary = value;
        }
        public bool ShouldSerializeSummary() => __pbn__Summary != null;
        public void ResetSummary() => __pbn__Summary = null;

        private string __pbn__Html;
        [ProtoMember(4, Name = @"html")]
        public string Html
        {
            get => __pbn__Html ?? "";
            set => __pbn__Html = value;
        }
        public bool ShouldSerializeHtml() => __pbn__Html != null;
        public void ResetHtml() => __pbn__Html = null;

        public void Log(IProtoLogBuilder builder)
        {
            // Values come through the getters, so an unset field is logged as an empty string,
            // just like one set to empty.
            builder.Property(Title, nameof(Title))
                .Property(ImageUrl, nameof(ImageUrl))
                .Property(Summary, nameof(Summary))
                .Property(Html, nameof(Html));
        }
    }
}
