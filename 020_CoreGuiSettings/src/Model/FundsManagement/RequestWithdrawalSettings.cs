/*
 * Holds a single Url string for withdrawal requests, null until set.
 */
namespace Core.GuiSettings.Model.FundsManagement;

public class RequestWithdrawalSettings
{
    public string Url { get; set; }
}
