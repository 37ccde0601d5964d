#pragma warning disable 1591

namespace GarteDor.Droid.Common {
    
    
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
        
        public partial class Id {
            
            // aapt resource value: 0x7f09011c
            public const int area1 = 2131296540;
            
            // aapt resource value: 0x7f09010b
            public const int autocomplete = 2131296523;
            
            // aapt resource value: 0x7f090121
            public const int balloon = 2131296545;
            
            // aapt resource value: 0x7f090116
            public const int bottomLineSep = 2131296534;
            
            // aapt resource value: 0x7f0900b1
            public const int btn = 2131296433;
            
            // aapt resource value: 0x7f0900b4
            public const int btn_accept = 2131296436;
            
            // aapt resource value: 0x7f09010e
            public const int btn_animal = 2131296526;
            
            // aapt resource value: 0x7f0900dd
            public const int btn_apply = 2131296477;
            
            // aapt resource value: 0x7f090089
            public const int btn_cancel = 2131296393;
            
            // aapt resource value: 0x7f0900de
            public const int btn_clear_all = 2131296478;
            
            // aapt resource value: 0x7f09008a
            public const int btn_close = 2131296394;
            
            // aapt resource value: 0x7f090081
            public const int btn_complaint = 2131296385;
            
            // aapt resource value: 0x7f09011f
            public const int btn_debug = 2131296543;
            
            // aapt resource value: 0x7f0900b6
            public const int btn_email = 2131296438;
            
            // aapt resource value: 0x7f0900cb
            public const int btn_estimate = 2131296459;
            
            // aapt resource value: 0x7f09010f
            public const int btn_language = 2131296527;
            
            // aapt resource value: 0x7f090082
            public const int btn_lost_object = 2131296386;
            
            // aapt resource value: 0x7f090120
            public const int btn_my_orders = 2131296544;
            
            // aapt resource value: 0x7f0900d5
            public const int btn_order = 2131296469;
            
            // aapt resource value: 0x7f0900b5
            public const int btn_reject = 2131296437;
            
            // aapt resource value: 0x7f0900cc
            public const int btn_save = 2131296460;
            
            // aapt resource value: 0x7f0900a9
            public const int btn_send = 2131296425;
            
            // aapt resource value: 0x7f0900e0
            public const int btn_share = 2131296480;
            
            // aapt resource value: 0x7f0900da
            public const int cancel = 2131296474;
            
            // aapt resource value: 0x7f0900b3
            public const int chk = 2131296435;
            
            // aapt resource value: 0x7f0900e4
            public const int chk_electric = 2131296484;
            
            // aapt resource value: 0x7f0900e3
            public const int chk_gaz = 2131296483;
            
            // aapt resource value: 0x7f0900e5
            public const int chk_hybrid = 2131296485;
            
            // aapt resource value: 0x7f0900ce
            public const int drop = 2131296462;
            
            // aapt resource value: 0x7f090125
            public const int dst = 2131296549;
            
            // aapt resource value: 0x7f09008e
            public const int empty = 2131296398;
            
            // aapt resource value: 0x7f090126
            public const int footer = 2131296550;
            
            // aapt resource value: 0x7f090123
            public const int header = 2131296547;
            
            // aapt resource value: 0x7f09009e
            public const int img = 2131296414;
            
            // aapt resource value: 0x7f090122
            public const int imgClose = 2131296546;
            
            // aapt resource value: 0x7f09009f
            public const int imgView = 2131296415;
            
            // aapt resource value: 0x7f0900ed
            public const int img_more = 2131296493;
            
            // aapt resource value: 0x7f0900d4
            public const int lbl = 2131296468;
            
            // aapt resource value: 0x7f090105
            public const int lbl_current_status = 2131296517;
            
            // aapt resource value: 0x7f090085
            public const int lbl_date = 2131296389;
            
            // aapt resource value: 0x7f0900d6
            public const int lbl_date_time = 2131296470;
            
            // aapt resource value: 0x7f0900dc
            public const int lbl_description = 2131296476;
            
            // aapt resource value: 0x7f09007f
            public const int lbl_error = 2131296383;
            
            // aapt resource value: 0x7f090086
            public const int lbl_from = 2131296390;
            
            // aapt resource value: 0x7f090103
            public const int lbl_line1 = 2131296515;
            
            // aapt resource value: 0x7f09012b
            public const int lbl_main = 2131296555;
            
            // aapt resource value: 0x7f090088
            public const int lbl_note = 2131296392;
            
            // aapt resource value: 0x7f090114
            public const int lbl_now = 2131296532;
            
            // aapt resource value: 0x7f0900d1
            public const int lbl_result = 2131296465;
            
            // aapt resource value: 0x7f09012c
            public const int lbl_right = 2131296556;
            
            // aapt resource value: 0x7f090111
            public const int lbl_schedule = 2131296529;
            
            // aapt resource value: 0x7f090107
            public const int lbl_service = 2131296519;
            
            // aapt resource value: 0x7f090128
            public const int lbl_sub = 2131296552;
            
            // aapt resource value: 0x7f090113
            public const int lbl_time = 2131296531;
            
            // aapt resource value: 0x7f090108
            public const int lbl_title = 2131296520;
            
            // aapt resource value: 0x7f090087
            public const int lbl_to = 2131296391;
            
            // aapt resource value: 0x7f090119
            public const int lbl_validation = 2131296537;
            
            // aapt resource value: 0x7f09010a
            public const int line = 2131296522;
            
            // aapt resource value: 0x7f0900f3
            public const int line1 = 2131296499;
            
            // aapt resource value: 0x7f090115
            public const int line2 = 2131296533;
            
            // aapt resource value: 0x7f0900ec
            public const int line_separator = 2131296492;
            
            // aapt resource value: 0x7f0900d7
            public const int list_date = 2131296471;
            
            // aapt resource value: 0x7f0900d8
            public const int list_time = 2131296472;
            
            // aapt resource value: 0x7f0900d2
            public const int main_area = 2131296466;
            
            // aapt resource value: 0x7f09008b
            public const int map = 2131296395;
            
            // aapt resource value: 0x7f09011a
            public const int map_pin = 2131296538;
            
            // aapt resource value: 0x7f09011b
            public const int map_progress = 2131296539;
            
            // aapt resource value: 0x7f09012e
            public const int mnu_rate = 2131296558;
            
            // aapt resource value: 0x7f09012d
            public const int mnu_share = 2131296557;
            
            // aapt resource value: 0x7f09008f
            public const int mycalls = 2131296399;
            
            // aapt resource value: 0x7f0900db
            public const int ok = 2131296475;
            
            // aapt resource value: 0x7f09011d
            public const int options = 2131296541;
            
            // aapt resource value: 0x7f0900cd
            public const int pickup = 2131296461;
            
            // aapt resource value: 0x7f090084
            public const int pnl = 2131296388;
            
            // aapt resource value: 0x7f090080
            public const int pnl_action = 2131296384;
            
            // aapt resource value: 0x7f09011e
            public const int pnl_action1 = 2131296542;
            
            // aapt resource value: 0x7f0900e2
            public const int pnl_check = 2131296482;
            
            // aapt resource value: 0x7f090112
            public const int pnl_date_time = 2131296530;
            
            // aapt resource value: 0x7f0900cf
            public const int pnl_estimate = 2131296463;
            
            // aapt resource value: 0x7f090117
            public const int pnl_immediate = 2131296535;
            
            // aapt resource value: 0x7f09010d
            public const int pnl_now = 2131296525;
            
            // aapt resource value: 0x7f0900d0
            public const int pnl_progress = 2131296464;
            
            // aapt resource value: 0x7f090118
            public const int pnl_reservation = 2131296536;
            
            // aapt resource value: 0x7f09008c
            public const int progress = 2131296396;
            
            // aapt resource value: 0x7f090061
            public const int radio = 2131296353;
            
            // aapt resource value: 0x7f090109
            public const int rating = 2131296521;
            
            // aapt resource value: 0x7f0900e1
            public const int rb_vehicle_types = 2131296481;
            
            // aapt resource value: 0x7f09008d
            public const int recycler_view = 2131296397;
            
            // aapt resource value: 0x7f090124
            public const int src = 2131296548;
            
            // aapt resource value: 0x7f090083
            public const int status = 2131296387;
            
            // aapt resource value: 0x7f09012a
            public const int subToolbar = 2131296554;
            
            // aapt resource value: 0x7f0900d3
            public const int til = 2131296467;
            
            // aapt resource value: 0x7f09010c
            public const int til_autocomplete = 2131296524;
            
            // aapt resource value: 0x7f09007e
            public const int toolbar = 2131296382;
            
            // aapt resource value: 0x7f090129
            public const int toolbar_internal = 2131296553;
            
            // aapt resource value: 0x7f0900b0
            public const int txt = 2131296432;
            
            // aapt resource value: 0x7f0900d9
            public const int txtArea = 2131296473;
            
            // aapt resource value: 0x7f0900df
            public const int txt_phone = 2131296479;
            
            // aapt resource value: 0x7f0900b7
            public const int webView = 2131296439;
            
            // aapt resource value: 0x7f0900aa
            public const int webview = 2131296426;
            
            static Id() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Id() {
            }
        }
        
        public partial class Layout {
            
            // aapt resource value: 0x7f03001b
            public const int activity_call_status = 2130903067;
            
            // aapt resource value: 0x7f03001c
            public const int activity_calls_status = 2130903068;
            
            // aapt resource value: 0x7f03001d
            public const int activity_calls_status_v2 = 2130903069;
            
            // aapt resource value: 0x7f030020
            public const int activity_invalid_session = 2130903072;
            
            // aapt resource value: 0x7f030024
            public const int activity_reject_terms = 2130903076;
            
            // aapt resource value: 0x7f030026
            public const int activity_termofuse = 2130903078;
            
            // aapt resource value: 0x7f030036
            public const int dialog_address_picker = 2130903094;
            
            // aapt resource value: 0x7f030037
            public const int dialog_call_dispatch = 2130903095;
            
            // aapt resource value: 0x7f030038
            public const int dialog_complaint = 2130903096;
            
            // aapt resource value: 0x7f030039
            public const int dialog_confirm_call = 2130903097;
            
            // aapt resource value: 0x7f03003a
            public const int dialog_date_time = 2130903098;
            
            // aapt resource value: 0x7f03003b
            public const int dialog_debug_call = 2130903099;
            
            // aapt resource value: 0x7f03003c
            public const int dialog_email = 2130903100;
            
            // aapt resource value: 0x7f03003d
            public const int dialog_evaluation = 2130903101;
            
            // aapt resource value: 0x7f03003e
            public const int dialog_feedback = 2130903102;
            
            // aapt resource value: 0x7f03003f
            public const int dialog_html = 2130903103;
            
            // aapt resource value: 0x7f030040
            public const int dialog_languages = 2130903104;
            
            // aapt resource value: 0x7f030041
            public const int dialog_lost_objects = 2130903105;
            
            // aapt resource value: 0x7f030042
            public const int dialog_note_driver = 2130903106;
            
            // aapt resource value: 0x7f030043
            public const int dialog_payment_select = 2130903107;
            
            // aapt resource value: 0x7f030044
            public const int dialog_share_trip = 2130903108;
            
            // aapt resource value: 0x7f030045
            public const int dialog_suggestions = 2130903109;
            
            // aapt resource value: 0x7f030046
            public const int dialog_vehicle_select = 2130903110;
            
            // aapt resource value: 0x7f030048
            public const int fragment_calls_list = 2130903112;
            
            // aapt resource value: 0x7f030049
            public const int fragment_service_map = 2130903113;
            
            // aapt resource value: 0x7f03004a
            public const int fragment_services_dashboard = 2130903114;
            
            // aapt resource value: 0x7f03004b
            public const int fragment_services_navigation = 2130903115;
            
            // aapt resource value: 0x7f03004c
            public const int layout_call_status_details = 2130903116;
            
            // aapt resource value: 0x7f030059
            public const int row_address_item = 2130903129;
            
            // aapt resource value: 0x7f03005a
            public const int row_call_status = 2130903130;
            
            // aapt resource value: 0x7f03005b
            public const int row_date = 2130903131;
            
            // aapt resource value: 0x7f03005c
            public const int row_language = 2130903132;
            
            // aapt resource value: 0x7f03005d
            public const int row_payment = 2130903133;
            
            // aapt resource value: 0x7f03005e
            public const int row_radio = 2130903134;
            
            // aapt resource value: 0x7f03005f
            public const int row_rate_driver = 2130903135;
            
            // aapt resource value: 0x7f030060
            public const int row_service_dashboard = 2130903136;
            
            // aapt resource value: 0x7f030061
            public const int row_service_navigation = 2130903137;
            
            // aapt resource value: 0x7f030062
            public const int row_time = 2130903138;
            
            // aapt resource value: 0x7f030069
            public const int view_address_picker = 2130903145;
            
            // aapt resource value: 0x7f03006a
            public const int view_address_picker_v2 = 2130903146;
            
            // aapt resource value: 0x7f03006b
            public const int view_animal_and_language = 2130903147;
            
            // aapt resource value: 0x7f03006c
            public const int view_call_scheduler = 2130903148;
            
            // aapt resource value: 0x7f03006d
            public const int view_callOptionAnimalAndLanguages = 2130903149;
            
            // aapt resource value: 0x7f03006e
            public const int view_callOptionNote = 2130903150;
            
            // aapt resource value: 0x7f03006f
            public const int view_callOptionScheduleItem = 2130903151;
            
            // aapt resource value: 0x7f030070
            public const int view_callOptionSimpleItem = 2130903152;
            
            // aapt resource value: 0x7f030071
            public const int view_custom_toast = 2130903153;
            
            // aapt resource value: 0x7f030072
            public const int view_map = 2130903154;
            
            // aapt resource value: 0x7f030073
            public const int view_marker = 2130903155;
            
            // aapt resource value: 0x7f030074
            public const int view_message_progress = 2130903156;
            
            // aapt resource value: 0x7f030075
            public const int view_radiobutton = 2130903157;
            
            // aapt resource value: 0x7f030076
            public const int view_text_img = 2130903158;
            
            // aapt resource value: 0x7f030077
            public const int view_toolbar = 2130903159;
            
            // aapt resource value: 0x7f030078
            public const int view_toolbar_v2 = 2130903160;
            
            static Layout() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Layout() {
            }
        }
        
        public partial class String {
            
            // aapt resource value: 0x7f07004b
            public const int activity_title_call_status = 2131165259;
            
            // aapt resource value: 0x7f07004a
            public const int activity_title_calls_status = 2131165258;
            
            // aapt resource value: 0x7f0700aa
            public const int call_us = 2131165354;
            
            // aapt resource value: 0x7f070053
            public const int close = 2131165267;
            
            // aapt resource value: 0x7f0700bc
            public const int date_format = 2131165372;
            
            // aapt resource value: 0x7f07009a
            public const int dlg_question_cancel_call = 2131165338;
            
            // aapt resource value: 0x7f07009d
            public const int dlg_title_complaint = 2131165341;
            
            // aapt resource value: 0x7f070099
            public const int dlg_title_confirmation = 2131165337;
            
            // aapt resource value: 0x7f0700a1
            public const int dlg_title_gps_off = 2131165345;
            
            // aapt resource value: 0x7f07009e
            public const int dlg_title_lost_object = 2131165342;
            
            // aapt resource value: 0x7f07009b
            public const int dlg_title_new_service = 2131165339;
            
            // aapt resource value: 0x7f0700a2
            public const int dlg_title_note_driver = 2131165346;
            
            // aapt resource value: 0x7f07009c
            public const int dlg_title_rate = 2131165340;
            
            // aapt resource value: 0x7f07009f
            public const int dlg_title_share_trip = 2131165343;
            
            // aapt resource value: 0x7f07005e
            public const int drop = 2131165278;
            
            // aapt resource value: 0x7f070084
            public const int err_call_animal_update = 2131165316;
            
            // aapt resource value: 0x7f070083
            public const int err_call_language_update = 2131165315;
            
            // aapt resource value: 0x7f070087
            public const int err_estimation_calculate_error = 2131165319;
            
            // aapt resource value: 0x7f07008b
            public const int err_field_required = 2131165323;
            
            // aapt resource value: 0x7f070081
            public const int err_internal_error = 2131165313;
            
            // aapt resource value: 0x7f070080
            public const int err_invalid_operation = 2131165312;
            
            // aapt resource value: 0x7f07007a
            public const int err_required = 2131165306;
            
            // aapt resource value: 0x7f070082
            public const int err_reservation_not_found = 2131165314;
            
            // aapt resource value: 0x7f070086
            public const int err_select_item = 2131165318;
            
            // aapt resource value: 0x7f07008a
            public const int err_select_payment = 2131165322;
            
            // aapt resource value: 0x7f070089
            public const int err_validation_vehile_nature = 2131165321;
            
            // aapt resource value: 0x7f0700b9
            public const int invalid_email = 2131165369;
            
            // aapt resource value: 0x7f070092
            public const int language = 2131165330;
            
            // aapt resource value: 0x7f07006b
            public const int msg_canceling_call = 2131165291;
            
            // aapt resource value: 0x7f07006e
            public const int msg_confirm_call = 2131165294;
            
            // aapt resource value: 0x7f070063
            public const int msg_contacting_server = 2131165283;
            
            // aapt resource value: 0x7f070075
            public const int msg_empty_address = 2131165301;
            
            // aapt resource value: 0x7f07006c
            public const int msg_gps_off = 2131165292;
            
            // aapt resource value: 0x7f070071
            public const int msg_new_service = 2131165297;
            
            // aapt resource value: 0x7f070073
            public const int msg_reservation_outdated = 2131165299;
            
            // aapt resource value: 0x7f070065
            public const int msg_retrieving_reservation = 2131165285;
            
            // aapt resource value: 0x7f070074
            public const int msg_unknown_address = 2131165300;
            
            // aapt resource value: 0x7f07004e
            public const int no = 2131165262;
            
            // aapt resource value: 0x7f07008f
            public const int now = 2131165327;
            
            // aapt resource value: 0x7f0700c4
            public const int press_for_note = 2131165380;
            
            // aapt resource value: 0x7f070096
            public const int select_address = 2131165334;
            
            // aapt resource value: 0x7f070093
            public const int select_languages = 2131165331;
            
            // aapt resource value: 0x7f070095
            public const int select_payment_types = 2131165333;
            
            // aapt resource value: 0x7f070094
            public const int select_vehilce_types = 2131165332;
            
            // aapt resource value: 0x7f0700b4
            public const int service_footer_balloon = 2131165364;
            
            // aapt resource value: 0x7f0700b3
            public const int service_header_balloon = 2131165363;
            
            // aapt resource value: 0x7f0700ba
            public const int service_name = 2131165370;
            
            // aapt resource value: 0x7f0700bb
            public const int status_name = 2131165371;
            
            // aapt resource value: 0x7f070056
            public const int upgrade = 2131165270;
            
            // aapt resource value: 0x7f07004d
            public const int yes = 2131165261;
            
            static String() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private String() {
            }
        }
        
        public partial class Style {
            
            // aapt resource value: 0x7f0b0001
            public const int AppDialog = 2131427329;
            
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
