namespace Mobile.AlgoModel.DataManager;

/// <summary>
/// Updating changes an existing item. Inserting adds a new one.
/// </summary>
public enum SingleItemChangedEventArgsAction
{
    Updating,
    Inserting
}
