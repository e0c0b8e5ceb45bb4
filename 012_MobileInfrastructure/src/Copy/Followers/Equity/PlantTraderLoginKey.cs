namespace Mobile.Infrastructure.Copy.Followers.Equity
{
    /// <summary>
    /// Identifies one trading account by its plant and login; equal when both parts are equal, so it
    /// can key a dictionary.
    /// </summary>
    public readonly record struct PlantTraderLoginKey(string PlantId, long TraderLogin);
}
