namespace Mobile.Domain.Copy.Followers;

/// <summary>
/// Identifies the trader account a follower copies into: the trader id together with its plant
/// and environment, since a trader id alone is not unique across plants.
/// </summary>
public readonly record struct ParentAccountParameters(long TraderId, string PlantId, string Environment);
