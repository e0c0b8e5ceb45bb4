namespace Mobile.AlgoModel.Messages.Initialization;

/// <summary>
/// Tells the algo thread to recalculate the root indicator on the data it has.
/// </summary>
public sealed class CalculateIndicatorMessage : Message
{
}
