/*
 * Empty subclass of DepositCurrenciesSettingsSection that gives the live variant its own type.
 */
namespace Core.GuiSettings.Model;

public class LiveDepositCurrenciesSettingsSection : DepositCurrenciesSettingsSection
{
}
