/*
 * Describes an attachment by id, name and size, all read-only.
 */
namespace Mobile.Domain.Chat {
	public interface IChatMessageAttachment {
		long Id { get; }
		string Name { get; }
		long Size { get; }
	}
}
