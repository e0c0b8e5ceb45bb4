/*
 * Per-dependency string value source for the partner center's generated link.
 */
using Mobile.Domain.ValueSources;
using System;

namespace Mobile.ViewModels.PartnerProgram.PartnerCenter
{
    public interface IPartnerCenterLinkGenerationValueSource : IValueSourcePerDependency<string>
    {
    }
}
