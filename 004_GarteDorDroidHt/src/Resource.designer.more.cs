#pragma warning disable 1591

namespace GarteDor.Droid.Ht {
    
    
    public partial class Resource {
        
        public partial class Animation {
            
            // aapt resource value: 0x7f040000
            public const int grow_service_navigation_item = 2130968576;
            
            // aapt resource value: 0x7f040001
            public const int in_from_left = 2130968577;
            
            // aapt resource value: 0x7f040002
            public const int normal_service_navigation_item = 2130968578;
            
            // aapt resource value: 0x7f040003
            public const int out_to_right = 2130968579;
            
            static Animation() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Animation() {
            }
        }
        
        public partial class Array {
            
            // aapt resource value: 0x7f0c0000
            public const int rate_descriptions = 2131492864;
            
            // aapt resource value: 0x7f0c0001
            public const int rate_titles = 2131492865;
            
            static Array() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Array() {
            }
        }
        
        public partial class Attribute {
            
            // aapt resource value: 0x7f010000
            public const int completionHint = 2130771968;
            
            // aapt resource value: 0x7f010001
            public const int completionThreshold = 2130771969;
            
            // aapt resource value: 0x7f010002
            public const int drawable_id = 2130771970;
            
            // aapt resource value: 0x7f010003
            public const int hint = 2130771971;
            
            // aapt resource value: 0x7f010004
            public const int image_drawable_id = 2130771972;
            
            // aapt resource value: 0x7f010005
            public const int line1 = 2130771973;
            
            // aapt resource value: 0x7f010006
            public const int line2 = 2130771974;
            
            // aapt resource value: 0x7f010007
            public const int show_bottom_line = 2130771975;
            
            // aapt resource value: 0x7f010008
            public const int show_drawable = 2130771976;
            
            // aapt resource value: 0x7f010009
            public const int show_image = 2130771977;
            
            // aapt resource value: 0x7f01000a
            public const int text = 2130771978;
            
            static Attribute() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Attribute() {
            }
        }
        
        public partial class Color {
            
            // aapt resource value: 0x7f050000
            public const int blueBerry = 2131034112;
            
            // aapt resource value: 0x7f050001
            public const int listSelectedItemTextColor = 2131034113;
            
            // aapt resource value: 0x7f050002
            public const int listTextColor = 2131034114;
            
            // aapt resource value: 0x7f050003
            public const int milkWhite = 2131034115;
            
            // aapt resource value: 0x7f050004
            public const int serviceNavItem = 2131034116;
            
            // aapt resource value: 0x7f050005
            public const int serviceNavItemSelect = 2131034117;
            
            static Color() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Color() {
            }
        }
        
        public partial class Dimension {
            
            // aapt resource value: 0x7f060000
            public const int scale_growth = 2131099648;
            
            static Dimension() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Dimension() {
            }
        }
        
        public partial class Drawable {
            
            // aapt resource value: 0x7f020000
            public const int adapted = 2130837504;
            
            // aapt resource value: 0x7f020001
            public const int address = 2130837505;
            
            // aapt resource value: 0x7f020002
            public const int address_checked = 2130837506;
            
            // aapt resource value: 0x7f020003
            public const int address_not_checked = 2130837507;
            
            // aapt resource value: 0x7f020004
            public const int ambulance = 2130837508;
            
            // aapt resource value: 0x7f020005
            public const int animal_no = 2130837509;
            
            // aapt resource value: 0x7f020006
            public const int animal_yes = 2130837510;
            
            // aapt resource value: 0x7f020007
            public const int any = 2130837511;
            
            // aapt resource value: 0x7f020008
            public const int arrow_detail = 2130837512;
            
            // aapt resource value: 0x7f020009
            public const int berline = 2130837513;
            
            // aapt resource value: 0x7f02000a
            public const int calendar = 2130837514;
            
            // aapt resource value: 0x7f02000b
            public const int fail = 2130837515;
            
            // aapt resource value: 0x7f02000c
            public const int ic_launcher = 2130837516;
            
            // aapt resource value: 0x7f02000d
            public const int letter_b = 2130837517;
            
            // aapt resource value: 0x7f02000e
            public const int limousine = 2130837518;
            
            // aapt resource value: 0x7f02000f
            public const int line_divider = 2130837519;
            
            // aapt resource value: 0x7f020010
            public const int nav_service_adapted = 2130837520;
            
            // aapt resource value: 0x7f020011
            public const int nav_service_bicycle = 2130837521;
            
            // aapt resource value: 0x7f020012
            public const int nav_service_boost = 2130837522;
            
            // aapt resource value: 0x7f020013
            public const int nav_service_carpool = 2130837523;
            
            // aapt resource value: 0x7f020014
            public const int nav_service_debug = 2130837524;
            
            // aapt resource value: 0x7f020015
            public const int nav_service_generic = 2130837525;
            
            // aapt resource value: 0x7f020016
            public const int nav_service_goods = 2130837526;
            
            // aapt resource value: 0x7f020017
            public const int nav_service_limo = 2130837527;
            
            // aapt resource value: 0x7f020018
            public const int nav_service_parcel = 2130837528;
            
            // aapt resource value: 0x7f020019
            public const int nav_service_taxi = 2130837529;
            
            // aapt resource value: 0x7f02001a
            public const int nav_service_towing = 2130837530;
            
            // aapt resource value: 0x7f02001b
            public const int nav_service_unlock = 2130837531;
            
            // aapt resource value: 0x7f02001c
            public const int right = 2130837532;
            
            // aapt resource value: 0x7f02001d
            public const int service_adapted = 2130837533;
            
            // aapt resource value: 0x7f02001e
            public const int service_bicycle = 2130837534;
            
            // aapt resource value: 0x7f02001f
            public const int service_boost = 2130837535;
            
            // aapt resource value: 0x7f020020
            public const int service_call = 2130837536;
            
            // aapt resource value: 0x7f020021
            public const int service_carpool = 2130837537;
            
            // aapt resource value: 0x7f020022
            public const int service_debug = 2130837538;
            
            // aapt resource value: 0x7f020023
            public const int service_generic = 2130837539;
            
            // aapt resource value: 0x7f020024
            public const int service_goods = 2130837540;
            
            // aapt resource value: 0x7f020025
            public const int service_limo = 2130837541;
            
            // aapt resource value: 0x7f020026
            public const int service_parcel = 2130837542;
            
            // aapt resource value: 0x7f020027
            public const int service_protection = 2130837543;
            
            // aapt resource value: 0x7f020028
            public const int service_taxi = 2130837544;
            
            // aapt resource value: 0x7f020029
            public const int service_towing = 2130837545;
            
            // aapt resource value: 0x7f02002a
            public const int service_unlock = 2130837546;
            
            // aapt resource value: 0x7f02002b
            public const int shape_balloon = 2130837547;
            
            // aapt resource value: 0x7f02002c
            public const int shape_balloon_opaque = 2130837548;
            
            // aapt resource value: 0x7f02002d
            public const int success = 2130837549;
            
            // aapt resource value: 0x7f02002e
            public const int tow = 2130837550;
            
            // aapt resource value: 0x7f02002f
            public const int van = 2130837551;
            
            static Drawable() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Drawable() {
            }
        }
        
        public partial class Style {
            
            // aapt resource value: 0x7f0b0000
            public const int AnimationDialogLeftRight = 2131427328;
            
            // aapt resource value: 0x7f0b0001
            public const int AppDialog = 2131427329;
            
            // aapt resource value: 0x7f0b0002
            public const int AppTheme_Fullscreen = 2131427330;
            
            // aapt resource value: 0x7f0b0003
            public const int Dialog_GarteDor = 2131427331;
            
            // aapt resource value: 0x7f0b0004
            public const int Dialog_GarteDor_NoTitle = 2131427332;
            
            static Style() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Style() {
            }
        }
        
        public partial class Styleable {
            
            // aapt resource value: { 0x7f010000,0x7f010001,0x7f010003 }
            public static int[] AddressPicker = new int[] {
                    2130771968,
                    2130771969,
                    2130771971};
            
            // aapt resource value: 0
            public const int AddressPicker_completionHint = 0;
            
            // aapt resource value: 1
            public const int AddressPicker_completionThreshold = 1;
            
            // aapt resource value: 2
            public const int AddressPicker_hint = 2;
            
            // aapt resource value: { 0x7f010002,0x7f010005,0x7f010006,0x7f010007,0x7f010008 }
            public static int[] CallOptionSimpleItem = new int[] {
                    2130771970,
                    2130771973,
                    2130771974,
                    2130771975,
                    2130771976};
            
            // aapt resource value: 0
            public const int CallOptionSimpleItem_drawable_id = 0;
            
            // aapt resource value: 1
            public const int CallOptionSimpleItem_line1 = 1;
            
            // aapt resource value: 2
            public const int CallOptionSimpleItem_line2 = 2;
            
            // aapt resource value: 3
            public const int CallOptionSimpleItem_show_bottom_line = 3;
            
            // aapt resource value: 4
            public const int CallOptionSimpleItem_show_drawable = 4;
            
            // aapt resource value: { 0x7f010004,0x7f010009,0x7f01000a }
            public static int[] PanelTextImage = new int[] {
                    2130771972,
                    2130771977,
                    2130771978};
            
            // aapt resource value: 0
            public const int PanelTextImage_image_drawable_id = 0;
            
            // aapt resource value: 1
            public const int PanelTextImage_show_image = 1;
            
            // aapt resource value: 2
            public const int PanelTextImage_text = 2;
            
            static Styleable() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Styleable() {
            }
        }
    }
}
#pragma warning restore 1591
