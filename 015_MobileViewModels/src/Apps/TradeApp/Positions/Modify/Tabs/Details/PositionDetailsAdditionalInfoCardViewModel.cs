using Mobile.Domain.Trading.Positions;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.Modify.Tabs.Details;

/// <summary>
/// Label, channel and comment of the position; a dash where one is empty. The channel row starts
/// visible only when the position has a channel.
/// </summary>
public sealed class PositionDetailsAdditionalInfoCardViewModel : ViewModel, IPositionDetailsAdditionalInfoCardViewModel
{
	private const string Dash = "—";

	private readonly IPosition _position;
	private bool _isChannelVisible;

	public PositionDetailsAdditionalInfoCardViewModel(IPosition position)
	{
		_position = position;
		_isChannelVisible = !string.IsNullOrEmpty(position.Channel);
		_position.Updated += OnPositionUpdated;
	}

	public string Label => OrDash(_position.Label);

	public string Channel => OrDash(_position.Channel);

	public string Comment => OrDash(_position.Comment);

	public bool IsChannelVisible
	{
		get => _isChannelVisible;
		set => SetProperty(ref _isChannelVisible, value);
	}

	private static string OrDash(string value) => string.IsNullOrEmpty(value) ? Dash : value;

	private void OnPositionUpdated(IPosition position)
	{
		RaisePropertyChanged(nameof(Label));
		RaisePropertyChanged(nameof(Channel));
		RaisePropertyChanged(nameof(Comment));
	}

	public override void Dispose()
	{
		_position.Updated -= OnPositionUpdated;
		base.Dispose();
	}
}
