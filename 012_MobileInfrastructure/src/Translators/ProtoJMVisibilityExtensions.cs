/*
 * Maps each of the three server visibility values to the domain value of the same meaning.
 */
using System;
using Core.Protobuf.JavaMirror.Messages;
using Mobile.Domain.Copy.StrategyProviders;

namespace Mobile.Infrastructure.Translators
{
    public static class ProtoJMVisibilityExtensions
    {
        public static JMVisibility ToDomain(this ProtoJMVisibility self)
        {
            switch (self)
            {
                case ProtoJMVisibility.JM_VISIBLE:
                    return JMVisibility.JmVisible;
                case ProtoJMVisibility.JM_HIDDEN:
                    return JMVisibility.JmHidden;
                case ProtoJMVisibility.JM_VISIBLE_FOR_FOLLOWERS:
                    return JMVisibility.JmVisibleForFollowers;
                default:
                    // Any value outside the three handled cases throws instead of falling back to
                    // a default, so an unmapped value is never translated silently.
                    throw new ArgumentOutOfRangeException(nameof(self), self, null);
            }
        }
    }
}
