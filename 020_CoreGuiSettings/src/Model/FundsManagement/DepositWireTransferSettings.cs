/*
 * Holds a single URL string for opening a web page, null until set.
 */
namespace Core.GuiSettings.Model.FundsManagement;

public class DepositWireTransferSettings
{
    public string OpenWebPageUrl { get; set; }
}
