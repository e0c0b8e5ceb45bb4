namespace Mobile.AlgoModel.DataManager;

/// <summary>
/// Updating changes an existing item. Inserting adds a new one.
/// </summary>
public enum SingleItemChangedEventArgsAction
{
    Updating,
    Inserting,

    /// <summary>
    /// The chart's name for an insert: a new bar is added, so the one before it has closed.
    /// </summary>
    BarClosed = Inserting
}
