/*
 * Empty subclass of DepositCurrenciesSettingsSection that gives the demo variant its own type.
 */
namespace Core.GuiSettings.Model;

public class DemoDepositCurrenciesSettingsSection : DepositCurrenciesSettingsSection
{
}
