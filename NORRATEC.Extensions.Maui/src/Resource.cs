/*
 * Makes the Android resource designer class available in this namespace through an empty subclass.
 */
namespace NORRATEC.Extensions.Maui;

public class Resource : _Microsoft.Android.Resource.Designer.Resource
{
    public Resource()
    {
    }
}
