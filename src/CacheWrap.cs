/*
 * Stores raw JSON rows by id and converts a row to T only on its first read. The result is kept,
 * so later reads of the same id return the same object.
 */
using System.Collections.Generic;
using LitJson;

public class CacheWrap<T> where T : class
{
    private Dictionary<int, JsonData> _rows = new Dictionary<int, JsonData>();
    private Dictionary<int, T> _objects = new Dictionary<int, T>();

    public void Add(int id, JsonData row)
    {
        // Dictionary.Add throws on a duplicate id, so each id can be added once.
        _rows.Add(id, row);
    }

    public T this[int id]
    {
        get
        {
            T obj;
            if (_objects.TryGetValue(id, out obj))
                return obj;
            JsonData row;
            // An id that was never added gives null rather than throwing, and nothing is cached
            // for it.
            if (!_rows.TryGetValue(id, out row))
                return null;
            obj = CacheData.json2info<T>(row);
            _objects.Add(id, obj);
            return obj;
        }
    }
}
