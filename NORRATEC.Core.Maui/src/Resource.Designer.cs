#pragma warning disable 1591

namespace NORRATEC.Core.Maui {
	[System.CodeDom.Compiler.GeneratedCodeAttribute ("Xamarin.Android.Build.Tasks", "13.1.0.1")]
	public partial class Resource : global::_Microsoft.Android.Resource.Designer.Resource {
		public Resource () : base ()
		{
		}
	}
}
