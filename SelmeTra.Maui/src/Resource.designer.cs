namespace SelmeTra.Maui;

public class Resource : _Microsoft.Android.Resource.Designer.ResourceConstant;
