/*
 * Exposes the Utm parameters kept in the injected UtmParametersMemento, so every read and write
 * goes straight to that memento. The setters are private, so only SetParameters and
 * ClearParameters change the values, and they raise ParametersChanged when they write.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.Services.Advertising
{
	[Export(ImplementingType = typeof(IUtmParametersStorage))]
	public class UtmParametersStorage : IUtmParametersStorage
	{
		private readonly UtmParametersMemento _utmParametersMemento;

		public UtmParametersStorage(UtmParametersMemento utmParametersMemento)
		{
			_utmParametersMemento = utmParametersMemento;
		}

		public string UtmSource
		{
			get => _utmParametersMemento.UtmSource;
			private set => _utmParametersMemento.UtmSource = value;
		}

		public string UtmMedium
		{
			get => _utmParametersMemento.UtmMedium;
			private set => _utmParametersMemento.UtmMedium = value;
		}

		public string UtmCampaign
		{
			get => _utmParametersMemento.UtmCampaign;
			private set => _utmParametersMemento.UtmCampaign = value;
		}

		public string UtmTerm
		{
			get => _utmParametersMemento.UtmTerm;
			private set => _utmParametersMemento.UtmTerm = value;
		}

		public string UtmGclid
		{
			get => _utmParametersMemento.UtmGclid;
			private set => _utmParametersMemento.UtmGclid = value;
		}

		public event Action ParametersChanged;

		public void SetParameters(string utmSource, string utmMedium, string utmCampaign, string utmTerm, string utmGclid)
		{
			// A call repeating all five stored values returns without writing or raising the
			// event; string equality here is ordinal and null equals null.
			if (UtmSource == utmSource
			    && UtmMedium == utmMedium
			    && UtmCampaign == utmCampaign
			    && UtmTerm == utmTerm
			    && utmGclid == UtmGclid)
			{
				return;
			}

			// An all-null call is ignored, not treated as a clear: with stored (a, b, null, null,
			// null), SetParameters(null, null, null, null, null) keeps a and b, and only
			// ClearParameters empties them.
			if (utmSource is null
			    && utmMedium is null
			    && utmCampaign is null
			    && utmTerm is null
			    && utmGclid is null)
			{
				return;
			}

			UtmSource = utmSource;
			UtmMedium = utmMedium;
			UtmCampaign = utmCampaign;
			UtmTerm = utmTerm;
			UtmGclid = utmGclid;
			ParametersChanged.Raise();
		}

		/// <summary>
		/// Raises ParametersChanged even when every value was already null.
		/// </summary>
		public void ClearParameters()
		{
			UtmSource = null;
			UtmMedium = null;
			UtmCampaign = null;
			UtmTerm = null;
			UtmGclid = null;
			ParametersChanged.Raise();
		}
	}
}
