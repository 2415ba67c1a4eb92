
/*
 * One async method that checks and requests camera permission, returning a bool.
 */
namespace SolbeLio.CoreModule.Interfaces.Services;

public interface ICameraPermissionService
{
    Task<bool> CheckAndRequestCameraPermissionAsync();
}
