/*
 * Exposes the possibly null EmailOrCtid value of the login screen.
 */
namespace Mobile.ViewModels.CId;

public interface ILoginViewModel
{
    string? EmailOrCtid { get; }
}
