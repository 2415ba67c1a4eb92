#pragma warning disable 1591

namespace LorbeBex.Droid {
	
	
	public partial class Resource {
		
		public partial class Styleable {
			
			/// <summary>
			/// The private constructor stops instances from being created; the class only groups
			/// constants.
			/// </summary>
			private Styleable() {
			}
		}
		
		public partial class Xml {
			
			// aapt resource value: 0x7f140000
			public const int data_extraction_rules = 2132017152;
			
			// aapt resource value: 0x7f140001
			public const int image_share_filepaths = 2132017153;
			
			// aapt resource value: 0x7f140002
			public const int standalone_badge = 2132017154;
			
			// aapt resource value: 0x7f140003
			public const int standalone_badge_gravity_bottom_end = 2132017155;
			
			// aapt resource value: 0x7f140004
			public const int standalone_badge_gravity_bottom_start = 2132017156;
			
			// aapt resource value: 0x7f140005
			public const int standalone_badge_gravity_top_start = 2132017157;
			
			// aapt resource value: 0x7f140006
			public const int standalone_badge_offset = 2132017158;
			
			// aapt resource value: 0x7f140007
			public const int xamarin_essentials_fileprovider_file_paths = 2132017159;
			
			/// <summary>
			/// Runs once before any Xml constant is first read, so the resource ID values can be
			/// updated at run time to match the IDs the final package assigns.
			/// </summary>
			static Xml() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			/// <summary>
			/// The private constructor stops instances from being created; only the constants are
			/// used.
			/// </summary>
			private Xml() {
			}
		}
	}
}
#pragma warning restore 1591
