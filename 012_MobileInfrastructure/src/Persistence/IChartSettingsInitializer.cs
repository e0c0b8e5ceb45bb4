/*
 * Declares how chart settings get their defaults: a synchronous memento fill and general settings
 * build, plus asynchronous, cancellable steps that build chart options and fill absent chart JSON
 * sections.
 */
using Core.Tools.Cancellation;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.ViewModels.Persistence.Mementoes;
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Persistence
{
    public interface IChartSettingsInitializer
    {
        void InitializeMemento(ChartSettingsServiceMemento memento);
        GeneralSettingsJson CreateAndInitGeneralSettingsJson();
        Task<ChartOptionsJson> CreateAndInitChartOptionsJson(IPublicCancellationToken publicCancellationToken);
        Task InitializeMissingJsonSections(ChartJson chartJson, IPublicCancellationToken publicCancellationToken);
    }
}
