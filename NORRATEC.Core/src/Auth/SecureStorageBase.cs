/*
 * Implements the object helpers of the secure storage contract on top of four abstract string
 * operations that a subclass supplies. Objects are turned into JSON strings with Newtonsoft.Json
 * before storing and parsed back on reading, and a replace is a remove followed by a set.
 */
using System.Threading.Tasks;
using NORRATEC.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace NORRATEC.Core.Auth;

public abstract class SecureStorageBase : ISecureStorage
{
    public async Task<T> GetDeserializedAsync<T>(string key)
    {
        var result = await GetAsync(key);

        // A null or empty stored string yields default(T) instead of being deserialized.
        return result.IsNullOrEmpty() ? default : DeserializeObject<T>(result);
    }

    public async Task SetSerializedAsync(string key, object value)
    {
        string data = SerializeObject(value);

        await SetAsync(key, data);
    }

    public async Task ReplaceAsync(string key, string value)
    {
        // The bool from Remove is ignored, so replacing a key that does not exist simply sets it.
        Remove(key);

        await SetAsync(key, value);
    }

    public async Task ReplaceSerializedAsync(string key, object value)
    {
        string data = SerializeObject(value);

        await ReplaceAsync(key, data);
    }

    public abstract Task<string> GetAsync(string key);

    public abstract Task SetAsync(string key, string value);

    public abstract bool Remove(string key);

    public abstract void RemoveAll();

    protected static JsonSerializerSettings GetJsonSerializerSettings()
    {
        // TypeNameHandling.Objects writes a $type entry for each object, so a value stored as a
        // derived type can be read back as that type.
        return new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Objects,
            ContractResolver = new DefaultContractResolver()
        };
    }

    protected static T DeserializeObject<T>(string json)
    {
        return JsonConvert.DeserializeObject<T>(json, GetJsonSerializerSettings());
    }

    protected static string SerializeObject(object value)
    {
        return JsonConvert.SerializeObject(value, GetJsonSerializerSettings());
    }
}
