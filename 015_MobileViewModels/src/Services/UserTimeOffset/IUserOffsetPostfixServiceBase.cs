namespace Mobile.ViewModels.Services.UserTimeOffset;

/// <summary>
/// The user's time offset label (for example "UTC+2") and the means to append it to a text.
/// </summary>
public interface IUserOffsetPostfixServiceBase
{
	string OffsetPostfix { get; }

	event Action? PostfixChanged;

	string AddOffsetPostfix(string text);

	string AddOffsetPostfix(DateTime dateTime, string format);
}
