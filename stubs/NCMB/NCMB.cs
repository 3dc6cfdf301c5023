// Replacement for the NCMB cloud backend: a data store in the folder named by NCMB_DATA_DIR (memory when unset). Each class is a JSON array of row objects in <class>.json; callbacks come on a later frame, as a network call would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

namespace NCMB
{
	public delegate void NCMBCallback(NCMBException error);

	public delegate void NCMBQueryCallback<T>(List<T> objects, NCMBException error);

	public class NCMBException : Exception
	{
		public NCMBException(string message) : base(message) { }
	}

	/// <summary>The rows of each class, read from and written to NCMB_DATA_DIR.</summary>
	internal static class NCMBStore
	{
		static readonly Dictionary<string, JsonArray> memory = new Dictionary<string, JsonArray>();

		static string Dir { get { return Environment.GetEnvironmentVariable("NCMB_DATA_DIR"); } }

		internal static void Reset() { memory.Clear(); }

		internal static JsonArray Rows(string className)
		{
			if (string.IsNullOrEmpty(Dir)) return memory.TryGetValue(className, out JsonArray rows) ? rows : memory[className] = new JsonArray();
			string file = Path.Combine(Dir, className + ".json");
			return File.Exists(file) ? JsonNode.Parse(File.ReadAllText(file)).AsArray() : new JsonArray();
		}

		internal static void Write(string className, JsonArray rows)
		{
			if (string.IsNullOrEmpty(Dir)) memory[className] = rows;
			else File.WriteAllText(Path.Combine(Dir, className + ".json"), rows.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
		}
	}

	public class NCMBObject
	{
		protected readonly string className;
		protected JsonObject fields = new JsonObject();

		public NCMBObject(string className) { this.className = className; }

		internal NCMBObject(string className, JsonObject row) : this(className) { fields = row; }

		public object this[string key]
		{
			get
			{
				JsonNode node = fields[key];
				if (node == null) return null;
				JsonElement e = node.GetValue<JsonElement>();
				if (e.ValueKind != JsonValueKind.Number) return e.ToString();
				return e.TryGetInt64(out long whole) ? whole : (object)e.GetDouble();
			}
			set { fields[key] = JsonValue.Create(JsonSerializer.SerializeToElement(value)); }
		}

		public void Add(string key, object value) { this[key] = value; }

		public void Remove(string key) { fields.Remove(key); }

		/// <summary>Stores the object as a new row of its class.</summary>
		public virtual void SaveAsync(NCMBCallback callback)
		{
			// Every call appends a new row, even for an object saved before. The NCMB service
			// updates an object that already has an objectId.
			JsonArray rows = NCMBStore.Rows(className);
			rows.Add(JsonNode.Parse(fields.ToJsonString()));
			NCMBStore.Write(className, rows);
			Player.NextFrame(() => callback?.Invoke(null));
		}
	}

	/// <summary>The device's installation record: one row, kept by SaveAsync.</summary>
	public class NCMBInstallation : NCMBObject
	{
		public NCMBInstallation() : base("Installation") { }

		public static NCMBInstallation getCurrentInstallation()
		{
			NCMBInstallation installation = new NCMBInstallation();
			JsonArray rows = NCMBStore.Rows("Installation");
			if (rows.Count > 0) installation.fields = JsonNode.Parse(rows[0].ToJsonString()).AsObject();
			return installation;
		}

		public override void SaveAsync(NCMBCallback callback)
		{
			NCMBStore.Write(className, new JsonArray(JsonNode.Parse(fields.ToJsonString())));
			Player.NextFrame(() => callback?.Invoke(null));
		}
	}

	public class NCMBQuery<T> where T : NCMBObject
	{
		readonly string className;
		readonly List<KeyValuePair<string, object>> conditions = new List<KeyValuePair<string, object>>();

		public NCMBQuery(string className) { this.className = className; }

		public NCMBQuery<T> WhereEqualTo(string key, object value)
		{
			conditions.Add(new KeyValuePair<string, object>(key, value));
			return this;
		}

		/// <summary>The rows whose fields equal every condition.</summary>
		public void FindAsync(NCMBQueryCallback<T> callback)
		{
			List<T> found = new List<T>();
			foreach (JsonNode row in NCMBStore.Rows(className))
			{
				NCMBObject obj = new NCMBObject(className, JsonNode.Parse(row.ToJsonString()).AsObject());
				if (conditions.All(c => obj[c.Key] != null && obj[c.Key].ToString() == c.Value.ToString())) found.Add((T)obj);
			}
			Console.WriteLine("[ncmb] find " + className + " " + string.Join(" ", conditions.Select(c => c.Key + "=" + c.Value)) + ": " + found.Count + " row(s)");
			Player.NextFrame(() => callback(found, null));
		}
	}
}
