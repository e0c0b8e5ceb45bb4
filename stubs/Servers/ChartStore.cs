// Stand-in for the account server's chart store (payloads 7002-7019) of one user: charts by uuid with their workspace,
// symbol, period and JSON body, the body assembled from the delta entries that the app uploads; lists by workspace
// and by uuid, and deleting a workspace with its charts. Kept in a file when one is given, as the server keeps them across
// the app's starts.
using System.Text.Json;
using System.Text.Json.Nodes;
using Core.Protobuf.Common;
using Core.Protobuf.DataStore;

namespace Servers;

public sealed class ChartStore
{
	private sealed class Chart
	{
		public string Uuid;
		public string Workspace;
		public string SymbolName;
		public string Period;
		public JsonObject Body = new();
		public long UtcLastUpdate;
	}

	private static readonly JsonSerializerOptions _fileOptions = new() { IncludeFields = true };
	private readonly Dictionary<string, Chart> _charts = new();
	private string _file;

	/// <summary>Keeps the charts in this file from now on, starting from those it already holds.</summary>
	public void Keep(string file)
	{
		_file = file;
		if (!File.Exists(file)) return;
		foreach (var chart in JsonSerializer.Deserialize<List<Chart>>(File.ReadAllText(file), _fileOptions)) _charts[chart.Uuid] = chart;
	}

	private void Save()
	{
		if (_file != null) File.WriteAllText(_file, JsonSerializer.Serialize(_charts.Values.ToList(), _fileOptions));
	}

	/// <summary>False when the message is not a chart store request.</summary>
	public bool Handle(ProtoMessage message, ProtoChannel channel, string id)
	{
		switch ((ProtoDSPayloadType)message.PayloadType)
		{
			case ProtoDSPayloadType.PROTO_UPS_V1_CHART_META_UPDATE_REQ:
				var meta = ProtoChannel.Read<ProtoUPSv1ChartMetaUpdateReq>(message);
				if (!_charts.TryGetValue(meta.Uuid, out var chart)) _charts[meta.Uuid] = chart = new Chart { Uuid = meta.Uuid };
				chart.Workspace = meta.Workspace;
				chart.SymbolName = meta.SymbolName;
				chart.Period = meta.Period;
				chart.UtcLastUpdate = World.Now;
				Save();
				channel.Post(new ProtoUPSv1ChartMetaUpdateRes { UtcLastUpdateTimestamp = chart.UtcLastUpdate }, id);
				return true;
			case ProtoDSPayloadType.PROTO_UPS_V1_CHART_DATA_UPDATE_REQ:
				var data = ProtoChannel.Read<ProtoUPSv1ChartDataUpdateReq>(message);
				if (data.Uuid == null || !_charts.TryGetValue(data.Uuid, out chart))
				{
					channel.Post(new ProtoErrorRes { ErrorCode = "UPS_CHART_NOT_FOUND", Description = $"Chart {data.Uuid} not found" }, id);
					return true;
				}
				foreach (var delta in data.Delta) Apply(chart.Body, JsonNode.Parse(delta)?.AsObject());
				chart.UtcLastUpdate = World.Now;
				Save();
				channel.Post(new ProtoUPSv1ChartDataUpdateRes { UtcLastUpdateTimestamp = chart.UtcLastUpdate }, id);
				return true;
			case ProtoDSPayloadType.PROTO_UPS_V1_CHARTLIST_REQ:
				var list = ProtoChannel.Read<ProtoUPSv1ChartListReq>(message);
				var listRes = new ProtoUPSv1ChartListRes();
				listRes.Chart.AddRange(_charts.Values.Where(c => c.Workspace == list.Workspace).Skip(list.Skip).Take(list.Limit)
					.Select(c => ToProto(c, list.IncludeData)));
				channel.Post(listRes, id);
				return true;
			case ProtoDSPayloadType.PROTO_UPS_V1_CHART_BY_UUID_REQ:
				var byUuid = ProtoChannel.Read<ProtoUPSv1ChartByUuidListReq>(message);
				var byUuidRes = new ProtoUPSv1ChartByUuidListRes();
				byUuidRes.Chart.AddRange(byUuid.Uuid.Where(_charts.ContainsKey).Select(u => ToProto(_charts[u], true)));
				channel.Post(byUuidRes, id);
				return true;
			case ProtoDSPayloadType.PROTO_UPS_V1_WORKSPACE_DELETE_REQ:
				var delete = ProtoChannel.Read<ProtoUPSv1WorkspaceDeleteReq>(message);
				foreach (var c in _charts.Values.Where(c => c.Workspace == delete.Workspace).ToList()) _charts.Remove(c.Uuid);
				Save();
				channel.Post(new ProtoUPSv1WorkspaceDeleteRes(), id);
				return true;
			default:
				return false;
		}
	}

	private static ProtoUPSv1Chart ToProto(Chart chart, bool includeData) => new()
	{
		Uuid = chart.Uuid,
		Name = chart.SymbolName ?? "",
		Data = includeData ? chart.Body.ToJsonString() : "",
		Workspace = chart.Workspace,
		SymbolName = chart.SymbolName,
		Period = chart.Period,
		UtcLastUpdateTimestamp = chart.UtcLastUpdate
	};

	/// <summary>
	/// One delta entry {"type": …, "data": …}: a section is replaced, a list item (panel, indicator, drawing, bot) is
	/// replaced or added by its id, or removed for a Delete entry.
	/// </summary>
	private static void Apply(JsonObject body, JsonObject entry)
	{
		var type = entry?["type"]?.GetValue<string>();
		var data = entry?["data"];
		if (type == null) return;
		var delete = type.StartsWith("Delete", StringComparison.Ordinal);
		var name = type.StartsWith("Update", StringComparison.Ordinal) ? type[6..] : delete ? type[6..] : type;
		switch (name)
		{
			case "GeneralSettings": body["generalSettings"] = data?.DeepClone(); return;
			case "ChartOptions": body["chartOptions"] = data?.DeepClone(); return;
			case "Collection": body["collection"] = data?.DeepClone(); return;
			case "ChartColors": body["chartColors"] = data?.DeepClone(); return;
			case "Panel" or "ChartPanel": Upsert(body, "chartPanels", data, delete); return;
			case "Indicator": Upsert(body, "indicators", data, delete); return;
			case "Drawing" or "DrawingAdded": Upsert(body, "drawings", data, delete); return;
			case "Bot" or "CBot": Upsert(body, "cBots", data, delete); return;
		}
	}

	private static void Upsert(JsonObject body, string listName, JsonNode item, bool delete)
	{
		if (body[listName] is not JsonArray list) body[listName] = list = new JsonArray();
		var itemId = IdOf(item);
		var existing = itemId == null ? null : list.FirstOrDefault(n => IdOf(n) == itemId);
		if (existing != null) list.Remove(existing);
		if (!delete && item != null) list.Add(item.DeepClone());
	}

	private static string IdOf(JsonNode node) =>
		node is JsonValue value && value.TryGetValue<string>(out var text) ? text
		: (node?["panelId"] ?? node?["data"]?["indicatorId"] ?? node?["data"]?["drawingId"] ?? node?["id"])?.ToString();
}
