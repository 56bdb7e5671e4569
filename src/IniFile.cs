/*
 * Parses a key=value text asset from Resources into named sections, each a Hashtable of keys to
 * string values, and then answers lookups from one section at a time. The constructor fills every
 * section and leaves the unnamed one current. goTo switches the current section, and GetString and
 * GetInt read only from it, falling back to errorList and then to the default.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A settings or language text under Resources, in sections of key=value lines.
/// </summary>
public class IniFile
{
    private Hashtable sections = new Hashtable();
    private Hashtable current;
    public Hashtable errorList;

    public IniFile(string name, bool encrypted)
    {
        TextAsset asset = Resources.Load(name) as TextAsset;
        current = new Hashtable();
        // Keys that come before any [header] land in this unnamed section, which also stays
        // current when the asset is missing.
        sections[string.Empty] = current;
        if (asset == null)
            return;
        foreach (string raw in asset.text.Split('\n'))
        {
            string line = raw.Trim();
            if (line.Length == 0 || line[0] == ';' || line[0] == '#')
                continue;
            if (line[0] == '[' && line.EndsWith("]", StringComparison.Ordinal))
            {
                current = new Hashtable();
                sections[line.Substring(1, line.Length - 2)] = current;
                continue;
            }
            int eq = line.IndexOf('=');
            // eq > 0 skips lines with no '=' and lines with an empty key. The value keeps any
            // later '=', and each two-character \n becomes a newline, so "a=x\ny" stores "x", a
            // newline, "y".
            if (eq > 0)
                current[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
        }
        current = (Hashtable)sections[string.Empty];
    }

    public void goTo(string section)
    {
        // An unknown section gives an empty table, so every lookup falls through to errorList or
        // the default.
        current = (Hashtable)sections[section] ?? new Hashtable();
    }

    public string GetString(string key, string def)
    {
        if (current.Contains(key))
            return (string)current[key];
        error_code error = errorList == null ? null : (error_code)errorList[key];
        return error != null ? error.desc : def;
    }

    public string GetString(string key)
    {
        return GetString(key, key);
    }

    public int GetInt(string key, int def)
    {
        int value;
        return int.TryParse(GetString(key, string.Empty), out value) ? value : def;
    }
}
