using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.ValueSources;

/// <summary>
/// Whether the statements of the current account are sent by e-mail.
/// </summary>
public interface ISendStatementByEmailValueSource : IValueSource<bool>
{
}
