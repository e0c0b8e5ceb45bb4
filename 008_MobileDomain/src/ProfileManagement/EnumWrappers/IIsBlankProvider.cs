/*
 * Reports whether a value is blank through a single flag.
 */
namespace Mobile.Domain.ProfileManagement.EnumWrappers
{
    public interface IIsBlankProvider
    {
        bool IsBlank { get; }
    }
}
