/*
 * Derives instrumentation settings from the build configuration: a product name such as "abc
 * cTrader_Local 1.2" for original broker "abc", a local build and version "1.2", plus the memory
 * log limit and the test tools flag.
 */
using Core.Container;
using Mobile.Domain.Application;
using Mobile.Domain.Application.Configuration;

namespace Mobile.Infrastructure.Configuration
{
	[Export(typeof(IInstrumentationConfigurationService))]
	public sealed class InstrumentationConfigurationService : IInstrumentationConfigurationService
	{
		private readonly IBuildConfiguration _buildConfiguration;

		public InstrumentationConfigurationService(IBuildConfiguration buildConfiguration)
		{
			_buildConfiguration = buildConfiguration;
		}

		public string SimplifiedProductNameWithVersion
		{
			get
			{
				var localPart = _buildConfiguration.IsLocalBuild ? "_Local" : "";
				return $"{_buildConfiguration.OriginalImmutableSimplifiedName} cTrader{localPart} {_buildConfiguration.BuildVersion}";
			}
		}

		/// <summary>
		/// Test tools are on for every local build, and for other builds only when the
		/// configuration asks for them.
		/// </summary>
		public bool ShowTestTools => _buildConfiguration.IsLocalBuild || _buildConfiguration.ShowTestTools;
		public int MemoryLogMaxMessages => _buildConfiguration.MemoryLogMaxMessages;
	}
}
