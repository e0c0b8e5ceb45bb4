using Core.Mapper.Configuration;
using Mobile.Domain.Account;

namespace Mobile.ViewModels.CreateAccount
{
  /// <summary>
  /// Same fields and keys as the demo form's memento, so both forms persist their choices alike.
  /// </summary>
  public class CreateLiveAccountMementoMap : ClassMap<CreateLiveAccountMemento>
  {
    public CreateLiveAccountMementoMap()
    {
      Map(x => x.Currency, (x, value) => x.Currency = value);
      Map(x => x.Leverage, (x, value) => x.Leverage = value);
      Map(x => x.IsSwapFree, (x, value) => x.IsSwapFree = value);
      Map(x => x.AreAdvancedSettingsExpanded, (x, value) => x.AreAdvancedSettingsExpanded = value);
      MapIntEnum<AccountArrangementType>("AccountArrangementType", x => x.AccountArrangementType, (x, value) => x.AccountArrangementType = value);
    }
  }
}
