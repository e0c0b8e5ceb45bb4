/*
 * Names five size-change outcomes with fixed values 0 to 4; LeaveSize is 0 and therefore the
 * default.
 */
namespace Mobile.Domain.Trading.Positions.Modification
{
    public enum ModifyActionType
    {
        LeaveSize = 0,
        Close = 1,
        PartialClose = 2,
        Reverse = 3,
        IncreaseSize = 4,
    }
}
