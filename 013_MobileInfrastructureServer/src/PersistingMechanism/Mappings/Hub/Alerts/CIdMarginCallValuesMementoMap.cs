/*
 * Registers the memento's MarginCallValues with the mapper through a converter. The converter
 * turns the EmailAlertType keys into int keys for storage and turns them back to EmailAlertType
 * keys on load.
 */
using Core.Mapper.Configuration;
using Core.Mapper.Converters;
using Mobile.Infrastructure.Server.Connection.CId.Alerts;
using System;
using System.Collections.Generic;
using Mobile.Domain.CId.Account;

namespace Mobile.Infrastructure.Server.PersistingMechanism.Mappings.Hub.Alerts
{
	class CIdMarginCallValuesMementoMap : ClassMap<CIdMarginCallValuesMemento>
	{
		public CIdMarginCallValuesMementoMap()
		{
			Map(nameof(CIdMarginCallValuesMemento.MarginCallValues),
					memento => memento.MarginCallValues,
					(memento, values) => memento.MarginCallValues = values)
				.UseTypeConverter<MarginCallValuesTypeConverter>();
		}
	}

	class MarginCallValuesTypeConverter : ITypeConverter
	{
		public object Convert(object value)
		{
			// Any value that is not this exact dictionary type, null included, becomes an empty
			// dictionary instead of an error.
			if (value is not Dictionary<EmailAlertType, decimal> marginCallValues)
			{
				return new Dictionary<int, decimal>();
			}

			var intMarginCallValues = new Dictionary<int, decimal>();
			foreach (var key in marginCallValues)
			{
				// Each key is stored as its underlying enum number; for example, a key whose value
				// is 3 is written as 3.
				intMarginCallValues[(int)key.Key] = key.Value;
			}

			return intMarginCallValues;
		}

		public object ConvertBack(object value)
		{
			if (value is not Dictionary<int, decimal> marginCallValues)
			{
				return new Dictionary<EmailAlertType, decimal>();
			}

			var marginCallValuesWithProperKeysType = new Dictionary<EmailAlertType, decimal>();
			foreach (var key in marginCallValues)
			{
				// Casting an int to an enum does not check the value, so a stored number that no
				// EmailAlertType names is loaded as an undefined enum value.
				marginCallValuesWithProperKeysType[(EmailAlertType)key.Key] = key.Value;
			}

			return marginCallValuesWithProperKeysType;
		}

		public Type SourceType => typeof(Dictionary<EmailAlertType, decimal>);
		public Type DestinationType => typeof(Dictionary<int, decimal>);
	}
}
