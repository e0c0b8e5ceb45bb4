using System;

namespace Mobile.Domain.Settings
{
    /// <summary>
    /// Marks a settings event whose listeners are kept as an invocation list and called one after
    /// another in the order they were added.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Event, AllowMultiple = false)]
    public sealed class FuncInvocationListAttribute : Attribute
    {
    }
}
