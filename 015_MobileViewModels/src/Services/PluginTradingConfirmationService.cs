/*
 * Stores, per Ctid trader account, whether the user confirmed trading for each plugin. The values
 * sit in a per-trader memento keyed first by account id and then by plugin id. Reads and writes
 * act on the current trader account and do nothing when there is none. Confirmations for plugins
 * no longer in the plugin repository are pruned at construction and whenever the repository raises
 * Ready, but only for the current account.
 */
using System.Linq;
using Core.Container;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Plugin;
using Mobile.Domain.User;
using Mobile.ViewModels.Persistence.Mementoes;

namespace Mobile.ViewModels.Services;

[Export(InstanceKind.SingleInstancePerApp, typeof(IPluginTradingConfirmationService))]
public sealed class PluginTradingConfirmationService : IPluginTradingConfirmationService
{
	private readonly ICurrentTraderAccountProvider _currentTraderAccountProvider;

	private readonly PluginsTradingConfirmationPerTraderMemento _perTraderMemento;

	private readonly IPluginRepository _pluginRepository;

	public PluginTradingConfirmationService(
		PluginsTradingConfirmationPerTraderMemento perTraderMemento,
		IPluginRepository pluginRepository,
		ICurrentTraderAccountProvider currentTraderAccountProvider)
	{
		_perTraderMemento = perTraderMemento;
		_pluginRepository = pluginRepository;
		_currentTraderAccountProvider = currentTraderAccountProvider;

		// Prunes at once if the repository is already ready; the Ready subscription handles later
		// loads.
		CleanupPluginConfirmations();

		_pluginRepository.Ready += CleanupPluginConfirmations;
	}

	public bool TryGetTradingConfirmationForPlugin(long pluginId, out bool confirmed)
	{
		// A false return means no answer is stored, which is different from a stored false placed
		// in confirmed.
		confirmed = false;

		if (_currentTraderAccountProvider.CurrentTraderAccount == null)
		{
			return false;
		}

		var ctidTraderAccountId = _currentTraderAccountProvider.CurrentTraderAccount.CtidTraderAccountId;

		// Both lookups must succeed: the account must have an entry, and that entry must hold this
		// plugin id.
		if (_perTraderMemento.PluginConfirmationsPerTrader.TryGetValue(
				ctidTraderAccountId,
				out var confirmationsForTrader)
			&& confirmationsForTrader.PluginConfirmations.TryGetValue(pluginId, out var confirmation))
		{
			confirmed = confirmation;
			return true;
		}

		return false;
	}

	public void SetUserConfirmedTradingForPlugin(long pluginId, bool confirmed)
	{
		if (_currentTraderAccountProvider.CurrentTraderAccount == null)
		{
			return;
		}

		var ctidTraderAccountId = _currentTraderAccountProvider.CurrentTraderAccount.CtidTraderAccountId;

		if (!_perTraderMemento.PluginConfirmationsPerTrader.TryGetValue(
				ctidTraderAccountId,
				out var confirmationsForTrader))
		{
			// The per-account entry is created on the first write, so later reads and pruning for
			// that account find it.
			confirmationsForTrader = new PluginsTradingConfirmationMemento();
			_perTraderMemento.PluginConfirmationsPerTrader[ctidTraderAccountId] = confirmationsForTrader;
		}

		confirmationsForTrader.PluginConfirmations[pluginId] = confirmed;
	}

	private void CleanupPluginConfirmations()
	{
		// Without a ready plugin list or a current account there is nothing to compare against, so
		// nothing is removed.
		if (_pluginRepository.IsReady == false || _currentTraderAccountProvider.CurrentTraderAccount == null)
		{
			return;
		}

		var ctidTraderAccountId = _currentTraderAccountProvider.CurrentTraderAccount.CtidTraderAccountId;

		if (!_perTraderMemento.PluginConfirmationsPerTrader.TryGetValue(
				ctidTraderAccountId,
				out var confirmationsForTrader))
		{
			return;
		}

		var currentPluginIds = _pluginRepository.Plugins.Select(p => p.Id).ToHashSet();
		// Outdated keys are collected into a list before any removal, so the key collection is not
		// changed while it is being enumerated. For example, stored ids {1, 2, 3} with plugins {2,
		// 3} remove only 1.
		var outdatedPluginIds = confirmationsForTrader.PluginConfirmations.Keys.Where(pluginId => !currentPluginIds.Contains(pluginId)).ToList();

		foreach (var pluginId in outdatedPluginIds)
		{
			confirmationsForTrader.PluginConfirmations.Remove(pluginId);
		}
	}

	public void Dispose()
	{
		_pluginRepository.Ready -= CleanupPluginConfirmations;
	}
}
