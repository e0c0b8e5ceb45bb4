/*
 * Exposes the create-account form choices as properties that read and write straight through to
 * one memento, so this storage keeps no state of its own and hands every value to the memento.
 */
using Mobile.Domain.Account;

namespace Mobile.ViewModels.CreateAccount.Demo;

public class CreateAccountPropertiesStorage : ICreateAccountPropertiesStorage
{
	/// <summary>
	/// Supplied by the caller and shared with it, so any write here changes that same memento
	/// instance.
	/// </summary>
	private readonly CreateTradingAccountMementoBase _memento;

	public CreateAccountPropertiesStorage(CreateTradingAccountMementoBase memento) =>
		_memento = memento;

	public string Currency
	{
		get => _memento.Currency;
		set => _memento.Currency = value;
	}

	public int Leverage
	{
		get => _memento.Leverage;
		set => _memento.Leverage = value;
	}

	public bool IsSwapFree
	{
		get => _memento.IsSwapFree;
		set => _memento.IsSwapFree = value;
	}

	public AccountArrangementType AccountArrangementType
	{
		get => _memento.AccountArrangementType;
		set => _memento.AccountArrangementType = value;
	}

	public bool AreAdvancedSettingsExpanded
	{
		get => _memento.AreAdvancedSettingsExpanded;
		set => _memento.AreAdvancedSettingsExpanded = value;
	}
}
