/*
 * Declares the builder that message Log methods write into. Message classes call its methods in
 * field order, and Build is called after the last one to get the accumulated text.
 */
using System.Collections.Generic;
using System.Text;

namespace Core.Protobuf.Common
{
    /// <summary>
    /// Collects "name=value" pairs of a message for the log. Every call returns the builder, so
    /// calls chain; the isSpecified overloads write "{Unspecified}" for fields that were not set.
    /// </summary>
    public interface IProtoLogBuilder
    {
        IProtoLogBuilder Property<T>(T value, string name);

        /// <summary>
        /// Message classes pass their ShouldSerialize result as isSpecified, so a default value
        /// that was never set is told apart from one that was.
        /// </summary>
        IProtoLogBuilder Property<T>(T value, bool isSpecified, string name);

        IProtoLogBuilder SecureProperty(string value, string name);

        IProtoLogBuilder SecureProperty(string value, bool isSpecified, string name);

        IProtoLogBuilder SecureProperty<T>(T value, string name) where T : struct;

        IProtoLogBuilder SecureProperty<T>(T value, bool isSpecified, string name) where T : struct;

        IProtoLogBuilder StringProperty(string value, string name);

        IProtoLogBuilder StringProperty(string value, string name, int maxLoggedLength);

        IProtoLogBuilder StringProperty(string value, bool isSpecified, string name, int maxLoggedLength);

        IProtoLogBuilder TimestampProperty(long timestamp, string name);

        IProtoLogBuilder TimestampProperty(long timestamp, bool isSpecified, string name);

        IProtoLogBuilder TimestampProperty(ulong timestamp, string name);

        IProtoLogBuilder TimestampProperty(ulong timestamp, bool isSpecified, string name);

        IProtoLogBuilder TimestampInMinutesProperty(long timestamp, string name);

        IProtoLogBuilder TimestampInMinutesProperty(long timestamp, bool isSpecified, string name);

        /// <summary>
        /// Takes IList rather than List, so the messages' repeated fields can be passed as they
        /// are. Options defaults to ListPropertyOptions.Default.
        /// </summary>
        IProtoLogBuilder ListProperty<T>(IList<T> values, string name, ListPropertyOptions options = ListPropertyOptions.Default);

        IProtoLogBuilder Count<T>(IList<T> values, string name);

        /// <summary>
        /// Returns a StringBuilder rather than a string, leaving the caller free to append more
        /// text or convert it.
        /// </summary>
        StringBuilder Build();
    }
}
