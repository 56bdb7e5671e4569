using System;
using System.Collections;
using System.Reflection;
using LitJson;

/// <summary>
/// Base of the data models: maps rows, and tells the bound views when a field changes.
/// </summary>
public class BaseData
{
    private Hashtable bindList = new Hashtable();

    public CacheData Cache
    {
        get { return UnitySingleton<ResourceManager>.Instance.cache; }
    }

    public T json2info<T>(JsonData json)
    {
        return CacheData.json2info<T>(json);
    }

    /// <summary>
    /// Calls callback with the field's value each time it changes, and at once when now is set.
    /// </summary>
    public void bind(string key, Action<object> callback, bool now = false)
    {
        ArrayList list = (ArrayList)bindList[key];
        if (list == null)
        {
            list = new ArrayList();
            bindList[key] = list;
        }
        list.Add(callback);
        if (now)
            callback(getValue(key));
    }

    public void unbind(string key, Action<object> callback)
    {
        ArrayList list = (ArrayList)bindList[key];
        if (list != null)
            list.Remove(callback);
    }

    /// <summary>
    /// Sets a field (or property) by name, converting the value to its type, then tells its views.
    /// A name the model lacks is ignored.
    /// </summary>
    public void update(string key, object value)
    {
        FieldInfo field = GetType().GetField(key);
        PropertyInfo property = field == null ? GetType().GetProperty(key) : null;
        Type type = field != null ? field.FieldType : property != null ? property.PropertyType : null;
        if (type == null)
            return;
        if (value is JsonData)
            value = ((JsonData)value).IsObject || ((JsonData)value).IsArray ? value : ((JsonData)value).ToString();
        if (value != null && !type.IsInstanceOfType(value))
            value = Convert.ChangeType(value, type);
        if (field != null)
            field.SetValue(this, value);
        else
            property.SetValue(this, value);
        ArrayList list = (ArrayList)bindList[key];
        if (list != null)
        {
            foreach (Action<object> callback in list.ToArray())
                callback(value);
        }
    }

    private object getValue(string key)
    {
        FieldInfo field = GetType().GetField(key);
        if (field != null)
            return field.GetValue(this);
        PropertyInfo property = GetType().GetProperty(key);
        return property == null ? null : property.GetValue(this);
    }
}
