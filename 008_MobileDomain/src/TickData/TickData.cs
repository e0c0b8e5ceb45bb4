using System.Diagnostics;

namespace Mobile.Domain.TickData;

using Core.Tools.Time;
using System;
using System.Xml.Serialization;


/// <summary>
/// Информация о тике с привязкой к компьютерной времени
/// </summary>
[DebuggerDisplay("{" + nameof(DateTime) + "}: {" + nameof(Tick) + "}")]
public class TickData : ITickData
{
	/// <summary>
	/// Дата и время тика
	/// </summary>
	public DateTime DateTime { get; set; }

	/// <summary>
	/// Курс валюты
	/// </summary>
	public decimal Tick { get; set; }
}
