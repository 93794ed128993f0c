// Stand-in for SimpleJSON (no package serves it): the parsing is handed on to System.Text.Json.
// A missing key reads as empty.
using System.Text.Json;

namespace SimpleJSON {
	public class JSONNode {
		readonly JsonElement element;
		public JSONNode(JsonElement element) { this.element = element; }

		public JSONNode this[string key] {
			get { return new JSONNode(element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out var value) ? value : default); }
		}

		public string Value {
			get { return element.ValueKind == JsonValueKind.String ? element.GetString() : element.ValueKind == JsonValueKind.Undefined ? "" : element.GetRawText(); }
		}

		public static implicit operator string(JSONNode node) { return node.Value; }
		public override string ToString() { return Value; }
	}

	public static class JSON {
		public static JSONNode Parse(string text) { return new JSONNode(JsonDocument.Parse(text).RootElement); }
	}
}
