// A small working replacement for Easy Save (ES3): saves to and loads from one JSON file under
// Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

#region Types

/// <summary>Turns values of one type into JSON and back.</summary>
public abstract class ES3Type
{
    /// <summary>The type this ES3Type handles.</summary>
    public Type Type { get; }

    protected ES3Type(Type i_Type)
    {
        Type = i_Type;
    }

    internal virtual JsonNode ToJson(object i_Value) => JsonSerializer.SerializeToNode(i_Value, Type);
    internal virtual object FromJson(JsonNode i_Json) => i_Json.Deserialize(Type);
}

public class ES3Type_bool : ES3Type
{
    public static ES3Type Instance;

    public ES3Type_bool() : base(typeof(bool))
    {
        Instance = this;
    }
}

public class ES3Type_int : ES3Type
{
    public static ES3Type Instance;

    public ES3Type_int() : base(typeof(int))
    {
        Instance = this;
    }
}

public class ES3Type_float : ES3Type
{
    public static ES3Type Instance;

    public ES3Type_float() : base(typeof(float))
    {
        Instance = this;
    }
}

/// <summary>Stored as an ISO 8601 round-trip string.</summary>
public class ES3Type_DateTime : ES3Type
{
    public static ES3Type Instance;

    public ES3Type_DateTime() : base(typeof(DateTime))
    {
        Instance = this;
    }
}

/// <summary>An object, stored as a JSON object of its properties.</summary>
public abstract class ES3ObjectType : ES3Type
{
    protected ES3ObjectType(Type i_Type) : base(i_Type)
    {
    }

    protected abstract void WriteObject(object obj, ES3Writer writer);
    protected abstract void ReadObject<T>(ES3Reader reader, object obj);
    protected abstract object ReadObject<T>(ES3Reader reader);

    internal override JsonNode ToJson(object i_Value)
    {
        var writer = new ES3Writer();
        WriteObject(i_Value, writer);
        return writer.m_Json;
    }

    internal override object FromJson(JsonNode i_Json) => ReadObject<object>(new ES3Reader(i_Json));

    internal void ReadInto<T>(JsonNode i_Json, object i_Object) => ReadObject<T>(new ES3Reader(i_Json), i_Object);
}

/// <summary>An array, stored as a JSON array of its elements.</summary>
public class ES3ArrayType : ES3Type
{
    private readonly ES3Type m_ElementType;

    public ES3ArrayType(Type i_Type, ES3Type i_ElementType) : base(i_Type)
    {
        m_ElementType = i_ElementType ?? throw new ArgumentNullException(nameof(i_ElementType), $"{i_Type}: create the element type first.");
    }

    internal override JsonNode ToJson(object i_Value) => new JsonArray(((Array)i_Value).Cast<object>().Select(m_ElementType.ToJson).ToArray());

    internal override object FromJson(JsonNode i_Json)
    {
        object[] items = i_Json.AsArray().Select(m_ElementType.FromJson).ToArray();
        Array array = Array.CreateInstance(Type.GetElementType(), items.Length);
        Array.Copy(items, array, items.Length);
        return array;
    }
}

/// <summary>Lists the names an ES3Type writes; informational only.</summary>
[AttributeUsage(AttributeTargets.Class)]
public class ES3PropertiesAttribute : Attribute
{
    public ES3PropertiesAttribute(params string[] i_Members)
    {
    }
}

/// <summary>Every ES3Type, found on first use.</summary>
internal static class ES3TypeMgr
{
    private static Dictionary<Type, ES3Type> m_Types;

    /// <summary>The ES3Type for the type, else for its nearest base type.</summary>
    internal static ES3Type Get(Type i_Type)
    {
        m_Types ??= CreateAll();
        for (Type type = i_Type; type != null; type = type.BaseType)
        {
            if (m_Types.TryGetValue(type, out ES3Type es3Type))
            {
                return es3Type;
            }
        }
        throw new NotSupportedException($"No ES3Type for {i_Type}.");
    }

    internal static FieldInfo GetField(Type i_Type, string i_Name) =>
        i_Type.GetField(i_Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
        ?? GetField(i_Type.BaseType ?? throw new MissingFieldException(i_Name), i_Name);

    // Array types last, so their element types' Instance is already set.
    private static Dictionary<Type, ES3Type> CreateAll() => AppDomain.CurrentDomain.GetAssemblies()
        .SelectMany(a =>
        {
            try
            {
                return a.GetTypes();
            }
            catch
            {
                return Type.EmptyTypes;
            }
        })
        .Where(t => typeof(ES3Type).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
        .OrderBy(t => typeof(ES3ArrayType).IsAssignableFrom(t))
        .Select(t => (ES3Type)Activator.CreateInstance(t))
        .ToDictionary(t => t.Type);
}

#endregion

#region Writer and reader

/// <summary>Writes an object's properties into a JSON object.</summary>
public class ES3Writer
{
    internal readonly JsonObject m_Json = new JsonObject();

    public void WriteProperty(string i_Name, object i_Value, ES3Type i_Type) => m_Json[i_Name] = i_Type.ToJson(i_Value);

    /// <summary>Writes a (private) field of the object's type or its bases.</summary>
    public void WritePrivateField(string i_Name, object i_Object)
    {
        FieldInfo field = ES3TypeMgr.GetField(i_Object.GetType(), i_Name);
        WriteProperty(i_Name, field.GetValue(i_Object), ES3TypeMgr.Get(field.FieldType));
    }
}

/// <summary>Reads an object's properties from a JSON object.</summary>
public class ES3Reader
{
    private readonly JsonObject m_Json;
    private string m_Current;

    internal ES3Reader(JsonNode i_Json)
    {
        m_Json = i_Json.AsObject();
    }

    /// <summary>The saved keys in order; Read reads the current one.</summary>
    public IEnumerable<string> Properties
    {
        get
        {
            foreach (string key in m_Json.Select(p => p.Key))
            {
                m_Current = key;
                yield return key;
            }
        }
    }

    public T Read<T>() => Read<T>(ES3TypeMgr.Get(typeof(T)));

    public T Read<T>(ES3Type i_Type) => (T)i_Type.FromJson(m_Json[m_Current]);

    public void SetPrivateField(string i_Name, object i_Value, object i_Object) =>
        ES3TypeMgr.GetField(i_Object.GetType(), i_Name).SetValue(i_Object, i_Value);

    public void Skip()
    {
    }
}

#endregion

/// <summary>Saves and loads values by key in SaveFile.es3.</summary>
public static class ES3
{
    private static string FilePath => Path.Combine(Application.persistentDataPath, "SaveFile.es3");

    /// <summary>Writes the value under the key, keeping the file's other keys.</summary>
    public static void Save<T>(string i_Key, T i_Value)
    {
        JsonObject file = LoadFile();
        file[i_Key] = ES3TypeMgr.Get(i_Value.GetType()).ToJson(i_Value);
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(FilePath, file.ToJsonString());
    }

    /// <summary>Reads the key's saved object into an existing instance.</summary>
    public static void LoadInto<T>(string i_Key, T i_Object) where T : class
    {
        JsonNode json = LoadFile()[i_Key] ?? throw new KeyNotFoundException(i_Key);
        ((ES3ObjectType)ES3TypeMgr.Get(i_Object.GetType())).ReadInto<T>(json, i_Object);
    }

    public static bool KeyExists(string i_Key) => LoadFile().ContainsKey(i_Key);

    private static JsonObject LoadFile() =>
        File.Exists(FilePath) ? JsonNode.Parse(File.ReadAllText(FilePath)).AsObject() : new JsonObject();
}
