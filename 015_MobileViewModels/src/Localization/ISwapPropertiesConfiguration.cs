namespace Mobile.ViewModels.Localization;

public interface ISwapPropertiesConfiguration
{
}
