/*
 * Declares a single parameterless void Initialize method and nothing else.
 */
namespace Mobile.Infrastructure.Blotter.Items
{
    public interface IBlotterItemController
    {
        void Initialize();
    }
}
