// Stands in for Easy Save 2 (ES2): "File.txt?tag=name" keys, each file a JSON object of tag -> value under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class ES2
{
    static (string path, string tag) Parse(string key)
    {
        int q = key.IndexOf('?');
        string file = q < 0 ? key : key.Substring(0, q), tag = null;
        // Only the tag parameter is read here. Other key parameters, such as encrypt and password,
        // are ignored in this stub, unlike Easy Save 2, which acts on them.
        if (q >= 0)
            foreach (string part in key.Substring(q + 1).Split('&'))
                if (part.StartsWith("tag=")) tag = part.Substring(4);
        return (Path.Combine(Application.persistentDataPath, file), tag);
    }

    static Dictionary<string, JsonElement> Read(string path) =>
        File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)) : new Dictionary<string, JsonElement>();

    public static bool Exists(string key)
    {
        var (path, tag) = Parse(key);
        return File.Exists(path) && (tag == null || Read(path).ContainsKey(tag));
    }

    public static T Load<T>(string key)
    {
        var (path, tag) = Parse(key);
        if (!Read(path).TryGetValue(tag ?? "", out JsonElement v)) throw new KeyNotFoundException("ES2: no data for " + key);
        return v.Deserialize<T>();
    }

    public static void Save<T>(T value, string key)
    {
        var (path, tag) = Parse(key);
        Dictionary<string, JsonElement> data = Read(path);
        data[tag ?? ""] = JsonSerializer.SerializeToElement(value);
        File.WriteAllText(path, JsonSerializer.Serialize(data));
    }

    public static void Delete(string key)
    {
        var (path, tag) = Parse(key);
        if (tag == null) { File.Delete(path); return; }
        Dictionary<string, JsonElement> data = Read(path);
        if (data.Remove(tag)) File.WriteAllText(path, JsonSerializer.Serialize(data));
    }
}
