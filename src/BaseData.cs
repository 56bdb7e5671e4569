using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using LitJson;

/// <summary>
/// Base of the data models: maps rows, and tells the bound views when a field changes.
/// </summary>
public class BaseData
{
    private Hashtable bindList = new Hashtable();

    /// <summary>
    /// Set once the model holds the server's data.
    /// </summary>
    public bool Init;

    public T json2info<T>(JsonData json)
    {
        return CacheData.json2info<T>(json);
    }

    /// <summary>
    /// Takes the model's fields from a reply; the fields it lacks keep their values.
    /// </summary>
    public void initData(JsonData data)
    {
        foreach (string key in data.Keys)
        {
            if (data[key] != null)
                update(key, data[key]);
        }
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
        if (value is JsonData && type == typeof(JsonData[]))
            value = ((IList)value).Cast<JsonData>().ToArray();
        else if (value is JsonData)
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

    private Hashtable labelList = new Hashtable();

    /// <summary>
    /// Shows the field's value in a label, now and each time it changes.
    /// </summary>
    public void bind(string key, UILabel label)
    {
        Action<object> callback = value => label.text = Convert.ToString(value);
        labelList[label] = callback;
        bind(key, callback, true);
    }

    public void unbind(string key, UILabel label)
    {
        Action<object> callback = (Action<object>)labelList[label];
        labelList.Remove(label);
        if (callback != null)
            unbind(key, callback);
    }

    private object getValue(string key)
    {
        FieldInfo field = GetType().GetField(key);
        if (field != null)
            return field.GetValue(this);
        PropertyInfo property = GetType().GetProperty(key);
        return property == null ? null : property.GetValue(this);
    }

    public CacheData Cache
    {
        get { return CacheData.Instance; }
    }
}
