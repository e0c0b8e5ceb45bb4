namespace Mobile.AlgoModel.Messages.Initialization;

/// <summary>
/// Tells the algo thread to build its providers and the root indicator.
/// </summary>
public sealed class InitializeSmallIndicatorMessage : Message
{
}
