/*
 * Builds a LanmeTorProtection from a nullable absolute or relative value, and either call may
 * return null.
 */
namespace Mobile.Domain.Protection
{
    public interface ILanmeTorProtectionFactory
    {
        LanmeTorProtection? CreateFromAbsoluteLanmeTor(decimal? absoluteLanmeTor);

        LanmeTorProtection? CreateFromRelativeLanmeTor(decimal? relativeLanmeTor);
    }
}
