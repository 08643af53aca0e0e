// Stand-in for the game's servers: the client's config tables, read from the SQL text the client builds its database
// from (Config.sql, copied beside the program), so that the stand-in's rules and rewards follow the client's rows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using Mono.Data.Sqlite;

namespace GameServer
{
    public partial class ServerState
    {
        private JsonObject tables;

        /// <summary>The rows of a client config table, each an object of its columns (read once, on first use).</summary>
        public JsonArray Table(string name)
        {
            if (tables == null)
                tables = ReadTables(Path.Combine(AppContext.BaseDirectory, "Config.sql"));
            return tables[name].AsArray();
        }

        /// <summary>The row of a client config table with the given ID, or null.</summary>
        public JsonNode Row(string name, JsonNode id)
        {
            return Row(name, "ID", id);
        }

        /// <summary>The value of a key of the client's Misc table.</summary>
        public string Misc(string key)
        {
            foreach (var row in Table("Misc"))
            {
                if (row["Key"].ToString() == key)
                    return row["Value"].ToString();
            }
            throw new ActionError("配置不存在：" + key);
        }

        private static JsonObject ReadTables(string sqlPath)
        {
            var json = new MemoryStream();
            using (var conn = new SqliteConnection("Data Source=:memory:"))
            using (var cmd = conn.CreateCommand())
            using (var writer = new Utf8JsonWriter(json))
            {
                conn.Open();
                cmd.CommandText = File.ReadAllText(sqlPath);
                cmd.ExecuteNonQuery();
                var names = new List<string>();
                cmd.CommandText = "SELECT name FROM sqlite_master WHERE type = 'table'";
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                        names.Add(reader.GetString(0));
                }
                writer.WriteStartObject();
                foreach (var name in names)
                {
                    writer.WriteStartArray(name);
                    cmd.CommandText = "SELECT * FROM " + name;
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            writer.WriteStartObject();
                            for (int i = 0; i < reader.FieldCount; i++)
                            {
                                object v = reader.GetValue(i);
                                writer.WritePropertyName(reader.GetName(i));
                                if (v is DBNull)
                                    writer.WriteNullValue();
                                else if (v is string || v is bool)
                                    JsonSerializer.Serialize(writer, v);
                                else
                                    writer.WriteNumberValue(Convert.ToDecimal(v));
                            }
                            writer.WriteEndObject();
                        }
                    }
                    writer.WriteEndArray();
                }
                writer.WriteEndObject();
            }
            return JsonNode.Parse(json.ToArray()).AsObject();
        }

        /// <summary>The first row of a client config table whose column holds the value, or null.</summary>
        public JsonNode Row(string name, string column, JsonNode value)
        {
            foreach (var row in Table(name))
            {
                if (row[column] != null && (long)row[column] == long.Parse(value.ToString()))
                    return row;
            }
            return null;
        }
    }
}
