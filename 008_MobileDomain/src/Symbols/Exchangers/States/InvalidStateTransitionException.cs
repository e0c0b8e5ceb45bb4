/*
 * Thrown by exchanger states when an operation is not allowed in the current state.
 */
using System;

namespace Mobile.Domain.Symbols.Exchangers.States
{
    public class InvalidStateTransitionException : InvalidOperationException
    {
        public InvalidStateTransitionException()
            : base("Invalid state transition.")
        {
        }
    }
}
