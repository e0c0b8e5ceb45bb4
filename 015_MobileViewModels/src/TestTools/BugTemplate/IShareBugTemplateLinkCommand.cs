/*
 * A bindable command, released through Dispose, for sharing a bug template link.
 */
using Core.Binding.Core;
namespace Mobile.ViewModels.TestTools.BugTemplate
{
    public interface IShareBugTemplateLinkCommand : IDisposable, IMobileCommand
    {
    }
}
