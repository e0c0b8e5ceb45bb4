/*
 * Holds one alert's title and nullable icon, so an alert may carry no icon.
 */
namespace Mobile.ViewModels.Controls.Alerts;

public interface IAlertMessage
{
    string Title { get; }
    
    AlertMessageIcon? Icon { get; }
}
