/*
 * Enum with three access levels; FullAccess is its default zero value.
 */
namespace Core.GuiSettings.Model.AccountCreation;

public enum AccessRights
{
    FullAccess,
    ClosePositionsOnly,
    ReadOnly,
}
