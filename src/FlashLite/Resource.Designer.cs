#pragma warning disable 1591

namespace FlashLite {
	public class Resource {
		
		public class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int Icon = 2130837504;
			
			private Drawable() {
			}
		}
		
		public class Layout {
			
			// aapt resource value: 0x7f030000
			public const int Main = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int Settings = 2130903041;
			
			private Layout() {
			}
		}
		
		public class Attribute {
			
			private Attribute() {
			}
		}
		
		public class String {
			
			// aapt resource value: 0x7f040001
			public const int ApplicationName = 2130968577;
			
			// aapt resource value: 0x7f040000
			public const int Hello = 2130968576;
			
			private String() {
			}
		}
		
		public class Id {
			
			// aapt resource value: 0x7f050001
			public const int adView = 2131034113;
			
			// aapt resource value: 0x7f050007
			public const int backlightButton = 2131034119;
			
			// aapt resource value: 0x7f05000d
			public const int messageAddressBar = 2131034125;
			
			// aapt resource value: 0x7f05000f
			public const int messageText = 2131034127;
			
			// aapt resource value: 0x7f05000e
			public const int messageTitle = 2131034126;
			
			// aapt resource value: 0x7f050009
			public const int morseButton = 2131034121;
			
			// aapt resource value: 0x7f050000
			public const int myLayout = 2131034112;
			
			// aapt resource value: 0x7f050010
			public const int saveButton = 2131034128;
			
			// aapt resource value: 0x7f050005
			public const int sosButton = 2131034117;
			
			// aapt resource value: 0x7f05000a
			public const int surfaceView1 = 2131034122;
			
			// aapt resource value: 0x7f05000b
			public const int textView1 = 2131034123;
			
			// aapt resource value: 0x7f05000c
			public const int textView2 = 2131034124;
			
			// aapt resource value: 0x7f050006
			public const int textView3 = 2131034118;
			
			// aapt resource value: 0x7f050002
			public const int textView4 = 2131034114;
			
			// aapt resource value: 0x7f050004
			public const int textView5 = 2131034116;
			
			// aapt resource value: 0x7f050008
			public const int textView6 = 2131034120;
			
			// aapt resource value: 0x7f050003
			public const int torchButton = 2131034115;
			
			private Id() {
			}
		}
	}
}
#pragma warning restore 1591
