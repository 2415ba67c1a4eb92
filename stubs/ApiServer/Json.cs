// Stand-in helpers for reading and writing the app's JSON (Newtonsoft.Json, as the app uses).
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace ApiServer;

public static class Json
{
    /// <summary>Request bodies: a member the DTO cannot hold (an enum name it lacks) is skipped, not fatal.</summary>
    public static readonly JsonSerializerSettings In = new()
    {
        Error = (_, args) => args.ErrorContext.Handled = args.ErrorContext.Path.Length > 0
    };

    /// <summary>Answers: PascalCase names of the DTOs and enums by name, which the app reads whatever numbers its enums get.</summary>
    public static readonly JsonSerializerSettings Out = new()
    {
        Converters = { new StringEnumConverter() }
    };

    public static async Task<string> TextAsync(HttpRequest request)
    {
        using var reader = new StreamReader(request.Body, Encoding.UTF8);
        return await reader.ReadToEndAsync();
    }

    public static async Task<T> BodyAsync<T>(HttpRequest request)
    {
        var text = await TextAsync(request);
        if (string.IsNullOrWhiteSpace(text)) throw new ApiError(400, "A request body is required");
        try
        {
            return JsonConvert.DeserializeObject<T>(text, In) ?? throw new ApiError(400, "A request body is required");
        }
        catch (JsonException exception)
        {
            throw new ApiError(400, exception.Message);
        }
    }

    /// <summary>For DTOs whose properties have no setters: the body as an object, read member by member.</summary>
    public static async Task<JObject> ObjectAsync(HttpRequest request) => await BodyAsync<JObject>(request);

    public static T? Get<T>(this JObject body, string name)
    {
        var token = body.GetValue(name, StringComparison.OrdinalIgnoreCase);
        return token is null || token.Type == JTokenType.Null ? default : token.ToObject<T>(JsonSerializer.Create(In));
    }
}

/// <summary>An answer serialized with Json.Out; "{server}" in it becomes this server's own address as the caller reached it.</summary>
public sealed class JsonAnswer(object? value, int status = 200) : IResult
{
    public async Task ExecuteAsync(HttpContext context)
    {
        var server = $"{context.Request.Scheme}://{context.Request.Host}";
        context.Response.StatusCode = status;
        context.Response.ContentType = "application/json; charset=utf-8";
        await context.Response.WriteAsync(JsonConvert.SerializeObject(value, Json.Out).Replace("{server}", server));
    }
}
