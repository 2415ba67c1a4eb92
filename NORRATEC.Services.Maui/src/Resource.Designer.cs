#pragma warning disable 1591

namespace NORRATEC.Services.Maui {
	
	
	/// <summary>
	///  Fake Resource.designer class that exists only so Xamarin.Android.Build.Tasks.dll can read from it.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource : global::_Microsoft.Android.Resource.Designer.Resource {
		
		public Resource() {
		}
	}
}
#pragma warning restore 1591
