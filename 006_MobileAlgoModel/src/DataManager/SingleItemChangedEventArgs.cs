/*
 * Immutable event data pairing an action value with one item's index.
 */
using System;

namespace Mobile.AlgoModel.DataManager
{
    /// <summary>
    /// As a positional record, it compares instances by value, not by reference.
    /// </summary>
    public record SingleItemChangedEventArgs(SingleItemChangedEventArgsAction Action, int Index);
}
