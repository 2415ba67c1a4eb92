/*
 * Exposes an API address and key as get-only strings.
 */
namespace ApiService.Interfaces
{
    public interface IAppAuthModel
    {
        string ApiUrl { get; }
        string ApiKey { get; }
    }
}
