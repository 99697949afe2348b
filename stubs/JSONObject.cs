// Stand-in for the JSONObject class that Database uses, a Unity asset that no registry serves:
// only the members Database calls, the parsing handed to System.Text.Json.
using System.Linq;
using System.Text.Json;

public class JSONObject
{
    readonly JsonElement element;

    public JSONObject(string json) : this(Parse(json))
    {
    }

    // Text that is no JSON, such as the empty text of a failed request, is an object of no fields.
    static JsonElement Parse(string json)
    {
        try
        {
            return JsonDocument.Parse(json).RootElement;
        }
        catch (JsonException)
        {
            return default;
        }
    }

    JSONObject(JsonElement element)
    {
        this.element = element;
    }

    // Null when this is no object or has no such field; a JSON null is an object of no fields.
    public JSONObject GetField(string name)
    {
        return element.ValueKind == JsonValueKind.Object && element.TryGetProperty(name, out JsonElement field) ? new JSONObject(field) : null;
    }

    public JSONObject this[string name]
    {
        get { return GetField(name); }
    }

    public int Count
    {
        get
        {
            if (element.ValueKind == JsonValueKind.Object)
                return element.EnumerateObject().Count();
            return element.ValueKind == JsonValueKind.Array ? element.GetArrayLength() : 0;
        }
    }

    public float n
    {
        get { return element.ValueKind == JsonValueKind.Number ? element.GetSingle() : 0; }
    }

    public string str
    {
        get { return element.ValueKind == JsonValueKind.String ? element.GetString() : null; }
    }
}
