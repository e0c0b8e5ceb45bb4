/*
 * Value source of ReferMenuType, built on the per-dependency value source interface.
 */
using Core.Container;
using Core.GuiSettings.Model;
using Mobile.Domain.Parameters;
using Mobile.Domain.Repositories;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Apps.Menu.Items.Refer
{
    public interface IReferMenuTypeValueSource : IValueSourcePerDependency<ReferMenuType>
    {
    }
}
