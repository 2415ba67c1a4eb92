using System.Threading.Tasks;

namespace NORRATEC.Core.Auth;

public interface ISecureStorage
{
    /// <summary>
    ///     Returns the string representation for the current value stored
    ///     under the corresponding key
    /// </summary>
    /// <param name="key">
    ///     Key for the value that is to be retrieved
    /// </param>
    Task<string> GetAsync(string key);
    /// <summary>
    ///     Deserializes a JSON representation of the object stored in the secure storage
    /// </summary>
    /// <typeparam name="T">The type of the object that is to be deserialized into</typeparam>
    /// <param name="key">The key of the value that is to be de-serialized</param>
    Task<T> GetDeserializedAsync<T>(string key);
    /// <summary>
    ///     Sets string value in the secure storage
    /// </summary>
    /// <param name="key">Key for the value that is to be set</param>
    /// <param name="value">Value that is to bet set</param>
    Task SetAsync(string key, string value);
    /// <summary>
    /// Serializes the object to JSON and stores it under the key.
    /// </summary>
    Task SetSerializedAsync(string key, object value);
    /// <summary>
    ///     Removes a key-value pair from the store
    /// </summary>
    /// <param name="key">The key in the store that is to be removed</param>
    bool Remove(string key);
    /// <summary>
    ///     Removes all keys and values stored from the secure storage
    /// </summary>
    void RemoveAll();
    /// <summary>
    /// Removes any existing value under the key, then stores the new string.
    /// </summary>
    Task ReplaceAsync(string key, string value);
    /// <summary>
    /// Serializes the object to JSON, then replaces the value under the key.
    /// </summary>
    Task ReplaceSerializedAsync(string key, object value);
}
