/*
 * Holds the text, image and action of a broker message shown in the blotter, and every field is
 * optional. Action is a nullable enum that reads back as its default member when absent. The six
 * strings read back as the empty string when absent, while their ShouldSerialize methods still
 * tell an absent field from an assigned empty string. Reset methods return a field to absent so it
 * is left off the wire again. Log passes Action with its presence flag and the strings as their
 * getter values.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.Diagnostics;

namespace Core.Protobuf.Blotter
{
    /// <summary>
    /// Payload of a broker message: text, picture and the action it offers (open news, show symbols, create an order).
    /// </summary>
    [ProtoContract()]
    public class ProtoBlotterCustomMessage : IExtensible, ILoggableProtoObject
    {
        /// <summary>
        /// Carries unknown wire fields across a read and rewrite; it is created only when
        /// GetExtensionObject is asked to create it.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        private ProtoBlotterBrokerMessageActionTypes? __pbn__Action;
        [ProtoMember(1, Name = @"action")]
        public ProtoBlotterBrokerMessageActionTypes Action
        {
            // With nothing assigned this yields the enum's default member, the same value an
            // explicit assignment of that member gives, so check ShouldSerializeAction to tell the
            // two apart.
            get => __pbn__Action.GetValueOrDefault();
            set => __pbn__Action = value;
        }
        public bool ShouldSerializeAction() => __pbn__Action != null;
        public void ResetAction() => __pbn__Action = null;

        private string __pbn__Title;
        [ProtoMember(2, Name = @"title")]
        public string Title
        {
            get => __pbn__Title ?? "";
            set => __pbn__Title = value;
        }
        /// <summary>
        /// An assigned empty string counts as present: assigning an empty Title makes this true and
        /// sends a zero-length field.
        /// </summary>
        public bool ShouldSerializeTitle() => __pbn__Title != null;
        public void ResetTitle() => __pbn__Title = null;

        private string __pbn__Description;
        [ProtoMember(3, Name = @"description")]
        public string Description
        {
            get => __pbn__Description ?? "";
            set => __pbn__Description = value;
        }
        public bool ShouldSerializeDescription() => __pbn__Description != null;
        public void ResetDescription() => __pbn__Description = null;

        private string __pbn__Body;
        [ProtoMember(4, Name = @"body")]
        public string Body
        {
            get => __pbn__Body ?? "";
            set => __pbn__Body = value;
        }
        public bool ShouldSerializeBody() => __pbn__Body != null;
        public void ResetBody() => __pbn__Body = null;

        /// <summary>
        /// Stored exactly as given; nothing here checks that the text is a well-formed address.
        /// </summary>
        private string __pbn__ImageUrl;
        [ProtoMember(5, Name = @"imageUrl")]
        public string ImageUrl
        {
            get => __pbn__ImageUrl ?? "";
            set => __pbn__ImageUrl = value;
        }
        public bool ShouldSerializeImageUrl() => __pbn__ImageUrl != null;
        public void ResetImageUrl() => __pbn__ImageUrl = null;

        private string __pbn__Symbol;
        [ProtoMember(6, Name = @"symbol")]
        public string Symbol
        {
            get => __pbn__Symbol ?? "";
            set => __pbn__Symbol = value;
        }
        public bool ShouldSerializeSymbol() => __pbn__Symbol != null;
        public void ResetSymbol() => __pbn__Symbol = null;

        private string __pbn__Direction;
        [ProtoMember(7, Name = @"direction")]
        public string Direction
        {
            get => __pbn__Direction ?? "";
            set => __pbn__Direction = value;
        }
        public bool ShouldSerializeDirection() => __pbn__Direction != null;
        public void ResetDirection() => __pbn__Direction = null;

        public void Log(IProtoLogBuilder builder)
        {
            // Only Action carries a presence flag; the string fields arrive as their getter
            // values, so an unset one looks the same as an empty one.
            builder.Property(Action, ShouldSerializeAction(), nameof(Action))
                .Property(Title, nameof(Title))
                .Property(Description, nameof(Description))
                .Property(Body, nameof(Body))
                .Property(ImageUrl, nameof(ImageUrl))
                .Property(Symbol, nameof(Symbol))
                .Property(Direction, nameof(Direction));
        }
    }
}
