/*
 * Only when the build shows test tools, scans every type in the assembly that holds
 * DroidDIContainerRegistrations. If any type is marked with ExportAttribute, it throws
 * NotSupportedException naming the first such type; in other builds it does nothing.
 */
using Core.Container;
using System;
using System.Linq;
using Core.Tools.Application.Configuration;
using Core.Tools.Extensions;

namespace Mobile.Droid.miriNex.Infrastructure.Container;

public static class DroidExportAttributesAssertionService
{
    public static void AssertIfNeeded()
    {
        if (((IShowDevelopmentFeatures)DroidBuildConfiguration.Instance).ShowTestTools)
        {
            var exportsToAssert = new[] { typeof(DroidDIContainerRegistrations) }
                .SelectMany(t => t.Assembly.GetTypes())
                .ToArray()
                .Where(t => t.HasAttribute<ExportAttribute>());

            var exportAttribute = exportsToAssert.ToArray();
            // Only the first offending type is named, so removing it may reveal the next one on a
            // later run.
            if (exportAttribute.Any())
            {
                throw new NotSupportedException($"ExportAttribute is used for {exportAttribute[0].Name}. ExportAttributes cannot be used in platform-specific projects and {nameof(Mobile)}.{nameof(Views)}");
            }
        }
    }
}
