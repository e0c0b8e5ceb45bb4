/*
 * Tracks one repository item by id, reloading it from an id-based provider whenever the provider's
 * readiness or the id changes. The loaded item is exposed with events for replacement and for
 * in-place updates, and ready status mirrors the provider after each load. The constructor, the
 * Item getter and Dispose all assert the main thread.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Equality;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading;

namespace Mobile.Domain.Repositories;

public class RepositoryItemProvider<T> : ReadyStatusProviderBase, IRepositoryItemProvider<T>
	where T : class, INotifyUpdated
{
	private readonly IItemByIdProvider<T> _itemByIdProvider;
	private T? _item;
	private long _itemId;
	private int _updateVersion;

	public RepositoryItemProvider(long itemId,
		IItemByIdProvider<T> itemByIdProvider) : base(ThreadKind.Main)
	{
		ThreadAssert.IsMain();

		_itemId = itemId;
		_itemByIdProvider = itemByIdProvider;
		_itemByIdProvider.IsReadyChanged += UpdateState;
		UpdateState();
	}

	public long ItemId
	{
		get => _itemId;
		set
		{
			if (_itemId == value)
				return;
			_itemId = value;
			UpdateState();
		}
	}

	public T? Item
	{
		get
		{
			ThreadAssert.IsMain();
			return _item;
		}
		// Moves the Updated subscription from the old item to the new one before raising replaced,
		// the obsolete combined event, and updated only when an item is present.
		private set
		{
			if (_item != null)
				_item.Updated -= OnUpdated;

			_item = value;

			if (_item != null)
				_item.Updated += OnUpdated;

			ItemReplaced.Raise();
#pragma warning disable CS0618 //Scheduling to remove the event
			ItemUpdatedOrReplaced.Raise();
#pragma warning restore CS0618

			if (_item != null)
				ItemUpdated.Raise();
		}
	}

	[Obsolete("Use ItemUpdated or ItemReplaced events instead")]
	public event Action? ItemUpdatedOrReplaced;
	public event Action? ItemUpdated;
	public event Action? ItemReplaced;

	private async void UpdateState()
	{
		// Each call takes a new version; a lookup that finishes after a newer call or Dispose is
		// dropped. If the id moves from 5 to 7 while 5 is loading, the first result carries
		// version 1 against counter 2 and is ignored, and IsReady is left to the newer call.
		var version = ++_updateVersion;
		if (_itemByIdProvider.IsReady)
		{
			var item = await _itemByIdProvider.TryGetAsync(_itemId);
			if (version != _updateVersion)
				return;
			Item = item;
		}
		else
		{
			Item = default;
		}
		IsReady = _itemByIdProvider.IsReady;
	}


	private void OnUpdated()
	{
		ItemUpdated.Raise();
#pragma warning disable CS0618 //Scheduling to remove the event
		ItemUpdatedOrReplaced.Raise();
#pragma warning restore CS0618
	}

	public void Dispose()
	{
		ThreadAssert.IsMain();
		if (_item != null)
			_item.Updated -= OnUpdated;
		// Bumping the version makes any lookup still in flight discard its result instead of
		// setting Item after disposal.
		_updateVersion++;
		_itemByIdProvider.IsReadyChanged -= UpdateState;
	}
}
