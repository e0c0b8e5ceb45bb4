namespace Mobile.Domain.Account.Params;

/// <summary>
/// What a new trader account is created with. The group id comes from the settings as text; an
/// empty or non-numeric value means no group.
/// </summary>
public abstract class CreateAccountParameters
{
    protected CreateAccountParameters(string currency, decimal leverage, AccountArrangementType accountArrangementType, bool isSwapFree,
        string groupId, string brokerName, string plantId)
    {
        Currency = currency;
        Leverage = leverage;
        AccountArrangementType = accountArrangementType;
        IsSwapFree = isSwapFree;
        GroupId = long.TryParse(groupId, out var parsedGroupId) ? parsedGroupId : null;
        BrokerName = brokerName;
        PlantId = plantId;
    }

    public string Currency { get; }

    public decimal Leverage { get; }

    public AccountArrangementType AccountArrangementType { get; }

    public bool IsSwapFree { get; }

    public long? GroupId { get; }

    public string BrokerName { get; }

    public string PlantId { get; }
}
