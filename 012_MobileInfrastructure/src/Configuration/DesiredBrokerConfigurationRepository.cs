/*
 * Tracks a broker configuration chosen by name, separate from the repository's current one. It
 * follows the current configuration each time that changes. When the set changes, it looks the
 * stored choice up again by name so it refers to the entry in the new set. Names missing from the
 * set leave the previous choice in place, and Reset clears it to null.
 */
using Core.BrokerConfiguration;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Parameters;

namespace Mobile.Infrastructure.Configuration
{
	[Export(typeof(IDesiredBrokerConfigurationRepository))]
	public class DesiredBrokerConfigurationRepository : IDesiredBrokerConfigurationRepository
	{
		#region Fields

		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(DesiredBrokerConfigurationRepository));

		private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;

		#endregion

		#region  Constructors  

		public DesiredBrokerConfigurationRepository(IBrokerConfigurationRepository brokerConfigurationRepository)
		{
			_brokerConfigurationRepository = brokerConfigurationRepository;

			_brokerConfigurationRepository.CurrentBrokerConfigurationChanged += OnCurrentBrokerConfigurationChanged;
			_brokerConfigurationRepository.SetChanged += OnBrokerConfigurationSetChanged;
		}

		#endregion

		#region Properties

		public IBrokerConfiguration DesiredBrokerConfiguration { get; private set; }

		#endregion

		#region Methods

		/// <summary>
		/// A name that is not in the repository's set is logged but leaves
		/// DesiredBrokerConfiguration unchanged, including null when nothing was chosen yet.
		/// </summary>
		public void SetDesiredBrokerConfiguration(string brokerName)
		{
			_logger.Info($"{nameof(SetDesiredBrokerConfiguration)} {nameof(brokerName)}: {brokerName}");

			if (_brokerConfigurationRepository.Set.TryGetValue(brokerName, out var brokerConfiguration))
			{
				DesiredBrokerConfiguration = brokerConfiguration;
			}
		}

		public void Reset()
		{
			_logger.Info(nameof(Reset));

			DesiredBrokerConfiguration = default;
		}

		private void OnCurrentBrokerConfigurationChanged()
		{
			_logger.Info(nameof(OnCurrentBrokerConfigurationChanged));

			// Looks up the new current broker by name in the repository's Set, which the
			// repository refreshes only after raising this event, so a broker present only in the
			// new set is not found here.
			SetDesiredBrokerConfiguration(_brokerConfigurationRepository.CurrentBrokerConfiguration.ImmutableSimplifiedName);
		}

		private void OnBrokerConfigurationSetChanged()
		{
			_logger.Info(nameof(OnBrokerConfigurationSetChanged));

			// After Reset, or before any choice, there is nothing to look up again, so the choice
			// stays null.
			if (DesiredBrokerConfiguration != null)
			{
				SetDesiredBrokerConfiguration(DesiredBrokerConfiguration.ImmutableSimplifiedName);
			}
		}

		public void Dispose()
		{
			_brokerConfigurationRepository.CurrentBrokerConfigurationChanged -= OnCurrentBrokerConfigurationChanged;
			_brokerConfigurationRepository.SetChanged -= OnBrokerConfigurationSetChanged;
		}

		#endregion
	}
}
