// Replacement for SimpleJSON: JSON.Parse / JSONNode.Parse read the text with System.Text.Json and build a tree of JSONNode.
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			return JSONNode.Parse(aJSON);
		}
	}

	public class JSONNode
	{
		Dictionary<string, JSONNode> fields;
		List<JSONNode> items;
		string value = "";
		bool isNull;

		static JSONNode Missing()
		{
			return new JSONNode { isNull = true };
		}

		// Like SimpleJSON, empty text gives null rather than an error.
		public static JSONNode Parse(string aJSON)
		{
			if (string.IsNullOrWhiteSpace(aJSON))
				return null;
			// Text that is not valid JSON makes JsonDocument.Parse throw a JsonException.
			JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
			using (JsonDocument document = JsonDocument.Parse(aJSON, options))
				return Build(document.RootElement);
		}

		static JSONNode Build(JsonElement element)
		{
			JSONNode node = new JSONNode();
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					node.fields = new Dictionary<string, JSONNode>();
					foreach (JsonProperty property in element.EnumerateObject())
						node.fields[property.Name] = Build(property.Value);
					break;
				case JsonValueKind.Array:
					node.items = new List<JSONNode>();
					foreach (JsonElement item in element.EnumerateArray())
						node.items.Add(Build(item));
					break;
				case JsonValueKind.String:
					node.value = element.GetString();
					break;
				case JsonValueKind.Null:
					node.value = "null";
					node.isNull = true;
					break;
				default:
					node.value = element.GetRawText();
					break;
			}
			return node;
		}

		// A missing key or index gives a node that equals null and whose Value is "", as SimpleJSON's lazy creator does.
		public JSONNode this[string aKey]
		{
			// Any node, even a string, number or array, answers a key with the missing node here;
			// in SimpleJSON only an object does, and other nodes give null.
			get
			{
				JSONNode node;
				if (fields != null && fields.TryGetValue(aKey, out node))
					return node;
				return Missing();
			}
		}

		public JSONNode this[int aIndex]
		{
			get
			{
				if (items != null && aIndex >= 0 && aIndex < items.Count)
					return items[aIndex];
				return Missing();
			}
		}

		public string Value
		{
			get { return value; }
		}

		public int AsInt
		{
			get { return (int)AsDouble(); }
		}

		public float AsFloat
		{
			get { return (float)AsDouble(); }
		}

		double AsDouble()
		{
			double result;
			return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0.0;
		}

		public static bool operator ==(JSONNode a, object b)
		{
			if (ReferenceEquals(a, b))
				return true;
			bool aIsNull = ReferenceEquals(a, null) || a.isNull;
			bool bIsNull = b == null || (b is JSONNode && ((JSONNode)b).isNull);
			return aIsNull && bIsNull;
		}

		public static bool operator !=(JSONNode a, object b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return ReferenceEquals(this, obj);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
