// Replacement for Easy Save 2 (ES2): Save/Load/Exists by key, kept in one file under
// Application.persistentDataPath, so progress survives a restart. Values go through DataContractSerializer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

public static class ES2
{
    const string FILE = "ES2.xml";
    static Dictionary<string, string> data;
    static string sPath;

    static Dictionary<string, string> Data()
    {
        string path = Path.Combine(UnityEngine.Application.persistentDataPath, FILE);
        if (data != null && sPath == path) return data;
        sPath = path;
        data = File.Exists(path)
            ? (Dictionary<string, string>)Serializer(typeof(Dictionary<string, string>)).ReadObject(XmlReader.Create(new StringReader(File.ReadAllText(path))))
            : new Dictionary<string, string>();
        return data;
    }

    static DataContractSerializer Serializer(Type type) { return new DataContractSerializer(type); }

    static string Write(Type type, object value)
    {
        var sb = new StringBuilder();
        using (var w = XmlWriter.Create(sb)) Serializer(type).WriteObject(w, value);
        return sb.ToString();
    }

    public static void Save<T>(T value, string key)
    {
        // Here every key is one entry in a single shared file; in Easy Save 2 the key names the
        // file itself, optionally followed by a ?tag= part.
        Data()[key] = Write(typeof(T), value);
        Directory.CreateDirectory(Path.GetDirectoryName(sPath));
        File.WriteAllText(sPath, Write(typeof(Dictionary<string, string>), data));
    }

    public static T Load<T>(string key)
    {
        if (!Data().TryGetValue(key, out var xml)) throw new KeyNotFoundException("ES2: no data saved under the key '" + key + "'");
        return (T)Serializer(typeof(T)).ReadObject(XmlReader.Create(new StringReader(xml)));
    }

    public static bool Exists(string key) { return Data().ContainsKey(key); }

    internal static void Forget() { data = null; sPath = null; }
}
