/*
 * Registers a getter and setter for each of the five settings on the demo memento, so the mapper
 * can write them out and restore them.
 */
using Core.Mapper.Configuration;
using Mobile.Domain.Account;

namespace Mobile.ViewModels.CreateAccount
{
  public class CreateDemoAccountMementoMap : ClassMap<CreateDemoAccountMemento>
  {
    public CreateDemoAccountMementoMap()
    {
      Map(x => x.Currency, (x, value) => x.Currency = value);
      Map(x => x.Leverage, (x, value) => x.Leverage = value);
      Map(x => x.IsSwapFree, (x, value) => x.IsSwapFree = value);
      Map(x => x.AreAdvancedSettingsExpanded, (x, value) => x.AreAdvancedSettingsExpanded = value);
      // Unlike the other four, the arrangement enum goes through MapIntEnum under an explicit key
      // string instead of a plain Map call.
      MapIntEnum<AccountArrangementType>("AccountArrangementType", x => x.AccountArrangementType, (x, value) => x.AccountArrangementType = value);
    }
  }
}
