/*
 * Names the kinds of chart change entries and the string each one is written as.
 */
using System.Runtime.Serialization;

namespace Mobile.Domain.Chart.JsonObjects;

public enum ChartDeltaEntryType
{
	/// <summary>
	/// EnumMember gives the text that serializers honoring it, such as DataContractSerializer,
	/// write for a member; here each value matches its member name.
	/// </summary>
	[EnumMember(Value = "UpdateDrawing")]
	UpdateDrawing,

	[EnumMember(Value = "DeleteDrawing")]
	DeleteDrawing,

	[EnumMember(Value = "UpdateIndicator")]
	UpdateIndicator,

	[EnumMember(Value = "DeleteIndicator")]
	DeleteIndicator,

	[EnumMember(Value = "UpdatePanel")]
	UpdatePanel,

	[EnumMember(Value = "DeletePanel")]
	DeletePanel,

	[EnumMember(Value = "UpdateChartColors")]
	UpdateChartColors,

	[EnumMember(Value = "UpdateChartOptions")]
	UpdateChartOptions,

	[EnumMember(Value = "UpdateGeneralSettings")]
	UpdateGeneralSettings,

	[EnumMember(Value = "UpdateBot")]
	UpdateBot,

	[EnumMember(Value = "DeleteBot")]
	DeleteBot,

	[EnumMember(Value = "UpdateCollection")]
	UpdateCollection,

	// Names the upload uses for the same entries. Declared after the originals, which keep the
	// names written to JSON.
	GeneralSettings = UpdateGeneralSettings,
	ChartOptions = UpdateChartOptions,
	Collection = UpdateCollection,
	ChartColors = UpdateChartColors,
	ChartPanel = UpdatePanel,
	Indicator = UpdateIndicator,
	/// <summary>
	/// DrawingAdded and UpdateDrawing share one value, so an added drawing and an updated drawing
	/// produce the same entry type.
	/// </summary>
	DrawingAdded = UpdateDrawing,
	CBot = UpdateBot,
}
