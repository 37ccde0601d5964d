#pragma warning disable 1591

namespace GarteDor.Droid.Ht {
    
    
    public partial class Resource {
        
        public partial class Id {
            
            // aapt resource value: 0x7f09009b
            public const int acc = 2131296411;
            
            // aapt resource value: 0x7f0900ee
            public const int action0 = 2131296494;
            
            // aapt resource value: 0x7f090068
            public const int action_bar = 2131296360;
            
            // aapt resource value: 0x7f090001
            public const int action_bar_activity_content = 2131296257;
            
            // aapt resource value: 0x7f090067
            public const int action_bar_container = 2131296359;
            
            // aapt resource value: 0x7f090063
            public const int action_bar_root = 2131296355;
            
            // aapt resource value: 0x7f090002
            public const int action_bar_spinner = 2131296258;
            
            // aapt resource value: 0x7f090048
            public const int action_bar_subtitle = 2131296328;
            
            // aapt resource value: 0x7f090047
            public const int action_bar_title = 2131296327;
            
            // aapt resource value: 0x7f090069
            public const int action_context_bar = 2131296361;
            
            // aapt resource value: 0x7f0900f2
            public const int action_divider = 2131296498;
            
            // aapt resource value: 0x7f090132
            public const int action_four = 2131296562;
            
            // aapt resource value: 0x7f090003
            public const int action_menu_divider = 2131296259;
            
            // aapt resource value: 0x7f090004
            public const int action_menu_presenter = 2131296260;
            
            // aapt resource value: 0x7f090065
            public const int action_mode_bar = 2131296357;
            
            // aapt resource value: 0x7f090064
            public const int action_mode_bar_stub = 2131296356;
            
            // aapt resource value: 0x7f090049
            public const int action_mode_close_button = 2131296329;
            
            // aapt resource value: 0x7f09012f
            public const int action_one = 2131296559;
            
            // aapt resource value: 0x7f090131
            public const int action_three = 2131296561;
            
            // aapt resource value: 0x7f090130
            public const int action_two = 2131296560;
            
            // aapt resource value: 0x7f0900b2
            public const int actions = 2131296434;
            
            // aapt resource value: 0x7f09004a
            public const int activity_chooser_view_content = 2131296330;
            
            // aapt resource value: 0x7f090020
            public const int add = 2131296288;
            
            // aapt resource value: 0x7f090010
            public const int adjust_height = 2131296272;
            
            // aapt resource value: 0x7f090011
            public const int adjust_width = 2131296273;
            
            // aapt resource value: 0x7f090056
            public const int alertTitle = 2131296342;
            
            // aapt resource value: 0x7f090043
            public const int all = 2131296323;
            
            // aapt resource value: 0x7f090099
            public const int alt = 2131296409;
            
            // aapt resource value: 0x7f09002a
            public const int always = 2131296298;
            
            // aapt resource value: 0x7f09011c
            public const int area1 = 2131296540;
            
            // aapt resource value: 0x7f090015
            public const int auto = 2131296277;
            
            // aapt resource value: 0x7f09010b
            public const int autocomplete = 2131296523;
            
            // aapt resource value: 0x7f090121
            public const int balloon = 2131296545;
            
            // aapt resource value: 0x7f0900bd
            public const int balloon_close = 2131296445;
            
            // aapt resource value: 0x7f0900bc
            public const int balloon_disclosure = 2131296444;
            
            // aapt resource value: 0x7f0900b9
            public const int balloon_inner_layout = 2131296441;
            
            // aapt resource value: 0x7f0900bb
            public const int balloon_item_snippet = 2131296443;
            
            // aapt resource value: 0x7f0900ba
            public const int balloon_item_title = 2131296442;
            
            // aapt resource value: 0x7f0900b8
            public const int balloon_main_layout = 2131296440;
            
            // aapt resource value: 0x7f09009c
            public const int bear = 2131296412;
            
            // aapt resource value: 0x7f090027
            public const int beginning = 2131296295;
            
            // aapt resource value: 0x7f09002f
            public const int bottom = 2131296303;
            
            // aapt resource value: 0x7f090116
            public const int bottomLineSep = 2131296534;
            
            // aapt resource value: 0x7f09007c
            public const int bottom_sheet = 2131296380;
            
            // aapt resource value: 0x7f0900b1
            public const int btn = 2131296433;
            
            // aapt resource value: 0x7f0900b4
            public const int btn_accept = 2131296436;
            
            // aapt resource value: 0x7f09010e
            public const int btn_animal = 2131296526;
            
            // aapt resource value: 0x7f0900dd
            public const int btn_apply = 2131296477;
            
            // aapt resource value: 0x7f0900ae
            public const int btn_back = 2131296430;
            
            // aapt resource value: 0x7f090089
            public const int btn_cancel = 2131296393;
            
            // aapt resource value: 0x7f0900c0
            public const int btn_choose = 2131296448;
            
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
            
            // aapt resource value: 0x7f090094
            public const int btn_end_service = 2131296404;
            
            // aapt resource value: 0x7f0900cb
            public const int btn_estimate = 2131296459;
            
            // aapt resource value: 0x7f0900a8
            public const int btn_have_code = 2131296424;
            
            // aapt resource value: 0x7f09010f
            public const int btn_language = 2131296527;
            
            // aapt resource value: 0x7f090082
            public const int btn_lost_object = 2131296386;
            
            // aapt resource value: 0x7f090091
            public const int btn_my_calls = 2131296401;
            
            // aapt resource value: 0x7f090120
            public const int btn_my_orders = 2131296544;
            
            // aapt resource value: 0x7f0900d5
            public const int btn_order = 2131296469;
            
            // aapt resource value: 0x7f090095
            public const int btn_register = 2131296405;
            
            // aapt resource value: 0x7f0900b5
            public const int btn_reject = 2131296437;
            
            // aapt resource value: 0x7f0900cc
            public const int btn_save = 2131296460;
            
            // aapt resource value: 0x7f0900a9
            public const int btn_send = 2131296425;
            
            // aapt resource value: 0x7f0900e0
            public const int btn_share = 2131296480;
            
            // aapt resource value: 0x7f090093
            public const int btn_start_service = 2131296403;
            
            // aapt resource value: 0x7f090092
            public const int btn_suggest = 2131296402;
            
            // aapt resource value: 0x7f0900bf
            public const int btn_today = 2131296447;
            
            // aapt resource value: 0x7f0900af
            public const int btn_validate_code = 2131296431;
            
            // aapt resource value: 0x7f090051
            public const int buttonPanel = 2131296337;
            
            // aapt resource value: 0x7f0900ea
            public const int call_schedule_view = 2131296490;
            
            // aapt resource value: 0x7f0900da
            public const int cancel = 2131296474;
            
            // aapt resource value: 0x7f0900ef
            public const int cancel_action = 2131296495;
            
            // aapt resource value: 0x7f090036
            public const int center = 2131296310;
            
            // aapt resource value: 0x7f090037
            public const int center_horizontal = 2131296311;
            
            // aapt resource value: 0x7f090038
            public const int center_vertical = 2131296312;
            
            // aapt resource value: 0x7f09005f
            public const int checkbox = 2131296351;
            
            // aapt resource value: 0x7f0900b3
            public const int chk = 2131296435;
            
            // aapt resource value: 0x7f0900e4
            public const int chk_electric = 2131296484;
            
            // aapt resource value: 0x7f0900e3
            public const int chk_gaz = 2131296483;
            
            // aapt resource value: 0x7f0900e5
            public const int chk_hybrid = 2131296485;
            
            // aapt resource value: 0x7f0900f5
            public const int chronometer = 2131296501;
            
            // aapt resource value: 0x7f09003f
            public const int clip_horizontal = 2131296319;
            
            // aapt resource value: 0x7f090040
            public const int clip_vertical = 2131296320;
            
            // aapt resource value: 0x7f09002b
            public const int collapseActionView = 2131296299;
            
            // aapt resource value: 0x7f090057
            public const int contentPanel = 2131296343;
            
            // aapt resource value: 0x7f09009d
            public const int count = 2131296413;
            
            // aapt resource value: 0x7f09005d
            public const int custom = 2131296349;
            
            // aapt resource value: 0x7f09005c
            public const int customPanel = 2131296348;
            
            // aapt resource value: 0x7f090016
            public const int dark = 2131296278;
            
            // aapt resource value: 0x7f0900a5
            public const int ddl_country = 2131296421;
            
            // aapt resource value: 0x7f090066
            public const int decor_content_parent = 2131296358;
            
            // aapt resource value: 0x7f09004d
            public const int default_activity_button = 2131296333;
            
            // aapt resource value: 0x7f0900c2
            public const int design_bottom_sheet = 2131296450;
            
            // aapt resource value: 0x7f0900c9
            public const int design_menu_item_action_area = 2131296457;
            
            // aapt resource value: 0x7f0900c8
            public const int design_menu_item_action_area_stub = 2131296456;
            
            // aapt resource value: 0x7f0900c7
            public const int design_menu_item_text = 2131296455;
            
            // aapt resource value: 0x7f0900c6
            public const int design_navigation_view = 2131296454;
            
            // aapt resource value: 0x7f09001a
            public const int disableHome = 2131296282;
            
            // aapt resource value: 0x7f0900ce
            public const int drop = 2131296462;
            
            // aapt resource value: 0x7f090125
            public const int dst = 2131296549;
            
            // aapt resource value: 0x7f09006a
            public const int edit_query = 2131296362;
            
            // aapt resource value: 0x7f09008e
            public const int empty = 2131296398;
            
            // aapt resource value: 0x7f090028
            public const int end = 2131296296;
            
            // aapt resource value: 0x7f0900fa
            public const int end_padder = 2131296506;
            
            // aapt resource value: 0x7f090031
            public const int enterAlways = 2131296305;
            
            // aapt resource value: 0x7f090032
            public const int enterAlwaysCollapsed = 2131296306;
            
            // aapt resource value: 0x7f090033
            public const int exitUntilCollapsed = 2131296307;
            
            // aapt resource value: 0x7f09004b
            public const int expand_activities_button = 2131296331;
            
            // aapt resource value: 0x7f09005e
            public const int expanded_menu = 2131296350;
            
            // aapt resource value: 0x7f090041
            public const int fill = 2131296321;
            
            // aapt resource value: 0x7f090042
            public const int fill_horizontal = 2131296322;
            
            // aapt resource value: 0x7f090039
            public const int fill_vertical = 2131296313;
            
            // aapt resource value: 0x7f090045
            public const int @fixed = 2131296325;
            
            // aapt resource value: 0x7f090126
            public const int footer = 2131296550;
            
            // aapt resource value: 0x7f09007d
            public const int frgCallOption = 2131296381;
            
            // aapt resource value: 0x7f09007a
            public const int frgServiceCall = 2131296378;
            
            // aapt resource value: 0x7f09007b
            public const int frgServices = 2131296379;
            
            // aapt resource value: 0x7f090123
            public const int header = 2131296547;
            
            // aapt resource value: 0x7f090005
            public const int home = 2131296261;
            
            // aapt resource value: 0x7f09001b
            public const int homeAsUp = 2131296283;
            
            // aapt resource value: 0x7f09000b
            public const int hybrid = 2131296267;
            
            // aapt resource value: 0x7f09004f
            public const int icon = 2131296335;
            
            // aapt resource value: 0x7f090012
            public const int icon_only = 2131296274;
            
            // aapt resource value: 0x7f09002c
            public const int ifRoom = 2131296300;
            
            // aapt resource value: 0x7f09004c
            public const int image = 2131296332;
            
            // aapt resource value: 0x7f09009e
            public const int img = 2131296414;
            
            // aapt resource value: 0x7f090122
            public const int imgClose = 2131296546;
            
            // aapt resource value: 0x7f09009f
            public const int imgView = 2131296415;
            
            // aapt resource value: 0x7f0900ed
            public const int img_more = 2131296493;
            
            // aapt resource value: 0x7f0900f9
            public const int info = 2131296505;
            
            // aapt resource value: 0x7f090000
            public const int item_touch_helper_previous_elevation = 2131296256;
            
            // aapt resource value: 0x7f090097
            public const int lat = 2131296407;
            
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
            
            // aapt resource value: 0x7f090110
            public const int lbl_text = 2131296528;
            
            // aapt resource value: 0x7f090113
            public const int lbl_time = 2131296531;
            
            // aapt resource value: 0x7f090108
            public const int lbl_title = 2131296520;
            
            // aapt resource value: 0x7f090087
            public const int lbl_to = 2131296391;
            
            // aapt resource value: 0x7f090119
            public const int lbl_validation = 2131296537;
            
            // aapt resource value: 0x7f09003a
            public const int left = 2131296314;
            
            // aapt resource value: 0x7f090017
            public const int light = 2131296279;
            
            // aapt resource value: 0x7f09010a
            public const int line = 2131296522;
            
            // aapt resource value: 0x7f0900f3
            public const int line1 = 2131296499;
            
            // aapt resource value: 0x7f090115
            public const int line2 = 2131296533;
            
            // aapt resource value: 0x7f0900f7
            public const int line3 = 2131296503;
            
            // aapt resource value: 0x7f0900ec
            public const int line_separator = 2131296492;
            
            // aapt resource value: 0x7f090018
            public const int listMode = 2131296280;
            
            // aapt resource value: 0x7f0900d7
            public const int list_date = 2131296471;
            
            // aapt resource value: 0x7f09004e
            public const int list_item = 2131296334;
            
            // aapt resource value: 0x7f0900d8
            public const int list_time = 2131296472;
            
            // aapt resource value: 0x7f090098
            public const int longx = 2131296408;
            
            // aapt resource value: 0x7f0900d2
            public const int main_area = 2131296466;
            
            // aapt resource value: 0x7f090077
            public const int main_content = 2131296375;
            
            // aapt resource value: 0x7f09008b
            public const int map = 2131296395;
            
            // aapt resource value: 0x7f09011a
            public const int map_pin = 2131296538;
            
            // aapt resource value: 0x7f09011b
            public const int map_progress = 2131296539;
            
            // aapt resource value: 0x7f0900f1
            public const int media_actions = 2131296497;
            
            // aapt resource value: 0x7f090029
            public const int middle = 2131296297;
            
            // aapt resource value: 0x7f090044
            public const int mini = 2131296324;
            
            // aapt resource value: 0x7f09012e
            public const int mnu_rate = 2131296558;
            
            // aapt resource value: 0x7f09012d
            public const int mnu_share = 2131296557;
            
            // aapt resource value: 0x7f090021
            public const int multiply = 2131296289;
            
            // aapt resource value: 0x7f09008f
            public const int mycalls = 2131296399;
            
            // aapt resource value: 0x7f0900c5
            public const int navigation_header_container = 2131296453;
            
            // aapt resource value: 0x7f09002d
            public const int never = 2131296301;
            
            // aapt resource value: 0x7f09000c
            public const int none = 2131296268;
            
            // aapt resource value: 0x7f09000d
            public const int normal = 2131296269;
            
            // aapt resource value: 0x7f0900db
            public const int ok = 2131296475;
            
            // aapt resource value: 0x7f09011d
            public const int options = 2131296541;
            
            // aapt resource value: 0x7f0900eb
            public const int others = 2131296491;
            
            // aapt resource value: 0x7f09003d
            public const int parallax = 2131296317;
            
            // aapt resource value: 0x7f090053
            public const int parentPanel = 2131296339;
            
            // aapt resource value: 0x7f0900be
            public const int picker = 2131296446;
            
            // aapt resource value: 0x7f0900cd
            public const int pickup = 2131296461;
            
            // aapt resource value: 0x7f09003e
            public const int pin = 2131296318;
            
            // aapt resource value: 0x7f0900fd
            public const int place_autocomplete_clear_button = 2131296509;
            
            // aapt resource value: 0x7f0900ff
            public const int place_autocomplete_powered_by_google = 2131296511;
            
            // aapt resource value: 0x7f090101
            public const int place_autocomplete_prediction_primary_text = 2131296513;
            
            // aapt resource value: 0x7f090102
            public const int place_autocomplete_prediction_secondary_text = 2131296514;
            
            // aapt resource value: 0x7f090100
            public const int place_autocomplete_progress = 2131296512;
            
            // aapt resource value: 0x7f0900fb
            public const int place_autocomplete_search_button = 2131296507;
            
            // aapt resource value: 0x7f0900fc
            public const int place_autocomplete_search_input = 2131296508;
            
            // aapt resource value: 0x7f0900fe
            public const int place_autocomplete_separator = 2131296510;
            
            // aapt resource value: 0x7f090084
            public const int pnl = 2131296388;
            
            // aapt resource value: 0x7f090104
            public const int pnl1 = 2131296516;
            
            // aapt resource value: 0x7f090106
            public const int pnl2 = 2131296518;
            
            // aapt resource value: 0x7f090080
            public const int pnl_action = 2131296384;
            
            // aapt resource value: 0x7f09011e
            public const int pnl_action1 = 2131296542;
            
            // aapt resource value: 0x7f090090
            public const int pnl_actions = 2131296400;
            
            // aapt resource value: 0x7f0900e2
            public const int pnl_check = 2131296482;
            
            // aapt resource value: 0x7f090078
            public const int pnl_container = 2131296376;
            
            // aapt resource value: 0x7f090112
            public const int pnl_date_time = 2131296530;
            
            // aapt resource value: 0x7f0900e6
            public const int pnl_details = 2131296486;
            
            // aapt resource value: 0x7f0900cf
            public const int pnl_estimate = 2131296463;
            
            // aapt resource value: 0x7f090117
            public const int pnl_immediate = 2131296535;
            
            // aapt resource value: 0x7f0900e7
            public const int pnl_note = 2131296487;
            
            // aapt resource value: 0x7f09010d
            public const int pnl_now = 2131296525;
            
            // aapt resource value: 0x7f0900e9
            public const int pnl_payment_type = 2131296489;
            
            // aapt resource value: 0x7f0900d0
            public const int pnl_progress = 2131296464;
            
            // aapt resource value: 0x7f0900a0
            public const int pnl_register = 2131296416;
            
            // aapt resource value: 0x7f090118
            public const int pnl_reservation = 2131296536;
            
            // aapt resource value: 0x7f0900ab
            public const int pnl_validate_code = 2131296427;
            
            // aapt resource value: 0x7f0900e8
            public const int pnl_vehicle_type = 2131296488;
            
            // aapt resource value: 0x7f09008c
            public const int progress = 2131296396;
            
            // aapt resource value: 0x7f090006
            public const int progress_circular = 2131296262;
            
            // aapt resource value: 0x7f090007
            public const int progress_horizontal = 2131296263;
            
            // aapt resource value: 0x7f090061
            public const int radio = 2131296353;
            
            // aapt resource value: 0x7f090109
            public const int rating = 2131296521;
            
            // aapt resource value: 0x7f090127
            public const int rb = 2131296551;
            
            // aapt resource value: 0x7f0900e1
            public const int rb_vehicle_types = 2131296481;
            
            // aapt resource value: 0x7f09008d
            public const int recycler_view = 2131296397;
            
            // aapt resource value: 0x7f09003b
            public const int right = 2131296315;
            
            // aapt resource value: 0x7f09000e
            public const int satellite = 2131296270;
            
            // aapt resource value: 0x7f090022
            public const int screen = 2131296290;
            
            // aapt resource value: 0x7f090034
            public const int scroll = 2131296308;
            
            // aapt resource value: 0x7f09005b
            public const int scrollIndicatorDown = 2131296347;
            
            // aapt resource value: 0x7f090058
            public const int scrollIndicatorUp = 2131296344;
            
            // aapt resource value: 0x7f090059
            public const int scrollView = 2131296345;
            
            // aapt resource value: 0x7f090046
            public const int scrollable = 2131296326;
            
            // aapt resource value: 0x7f09006c
            public const int search_badge = 2131296364;
            
            // aapt resource value: 0x7f09006b
            public const int search_bar = 2131296363;
            
            // aapt resource value: 0x7f09006d
            public const int search_button = 2131296365;
            
            // aapt resource value: 0x7f090072
            public const int search_close_btn = 2131296370;
            
            // aapt resource value: 0x7f09006e
            public const int search_edit_frame = 2131296366;
            
            // aapt resource value: 0x7f090074
            public const int search_go_btn = 2131296372;
            
            // aapt resource value: 0x7f09006f
            public const int search_mag_icon = 2131296367;
            
            // aapt resource value: 0x7f090070
            public const int search_plate = 2131296368;
            
            // aapt resource value: 0x7f090071
            public const int search_src_text = 2131296369;
            
            // aapt resource value: 0x7f090075
            public const int search_voice_btn = 2131296373;
            
            // aapt resource value: 0x7f090076
            public const int select_dialog_listview = 2131296374;
            
            // aapt resource value: 0x7f090060
            public const int shortcut = 2131296352;
            
            // aapt resource value: 0x7f09001c
            public const int showCustom = 2131296284;
            
            // aapt resource value: 0x7f09001d
            public const int showHome = 2131296285;
            
            // aapt resource value: 0x7f09001e
            public const int showTitle = 2131296286;
            
            // aapt resource value: 0x7f0900c4
            public const int snackbar_action = 2131296452;
            
            // aapt resource value: 0x7f0900c3
            public const int snackbar_text = 2131296451;
            
            // aapt resource value: 0x7f090035
            public const int snap = 2131296309;
            
            // aapt resource value: 0x7f090052
            public const int spacer = 2131296338;
            
            // aapt resource value: 0x7f09009a
            public const int speed = 2131296410;
            
            // aapt resource value: 0x7f090008
            public const int split_action_bar = 2131296264;
            
            // aapt resource value: 0x7f090124
            public const int src = 2131296548;
            
            // aapt resource value: 0x7f090023
            public const int src_atop = 2131296291;
            
            // aapt resource value: 0x7f090024
            public const int src_in = 2131296292;
            
            // aapt resource value: 0x7f090025
            public const int src_over = 2131296293;
            
            // aapt resource value: 0x7f090013
            public const int standard = 2131296275;
            
            // aapt resource value: 0x7f09003c
            public const int start = 2131296316;
            
            // aapt resource value: 0x7f090083
            public const int status = 2131296387;
            
            // aapt resource value: 0x7f0900f0
            public const int status_bar_latest_event_content = 2131296496;
            
            // aapt resource value: 0x7f09012a
            public const int subToolbar = 2131296554;
            
            // aapt resource value: 0x7f090062
            public const int submenuarrow = 2131296354;
            
            // aapt resource value: 0x7f090073
            public const int submit_area = 2131296371;
            
            // aapt resource value: 0x7f090019
            public const int tabMode = 2131296281;
            
            // aapt resource value: 0x7f09000f
            public const int terrain = 2131296271;
            
            // aapt resource value: 0x7f0900f8
            public const int text = 2131296504;
            
            // aapt resource value: 0x7f0900f6
            public const int text2 = 2131296502;
            
            // aapt resource value: 0x7f09005a
            public const int textSpacerNoButtons = 2131296346;
            
            // aapt resource value: 0x7f090096
            public const int textView1 = 2131296406;
            
            // aapt resource value: 0x7f0900ca
            public const int text_input_password_toggle = 2131296458;
            
            // aapt resource value: 0x7f0900d3
            public const int til = 2131296467;
            
            // aapt resource value: 0x7f09010c
            public const int til_autocomplete = 2131296524;
            
            // aapt resource value: 0x7f0900a6
            public const int til_cell = 2131296422;
            
            // aapt resource value: 0x7f0900ac
            public const int til_code = 2131296428;
            
            // aapt resource value: 0x7f0900a1
            public const int til_firstname = 2131296417;
            
            // aapt resource value: 0x7f0900a3
            public const int til_lastname = 2131296419;
            
            // aapt resource value: 0x7f0900f4
            public const int time = 2131296500;
            
            // aapt resource value: 0x7f090050
            public const int title = 2131296336;
            
            // aapt resource value: 0x7f090055
            public const int title_template = 2131296341;
            
            // aapt resource value: 0x7f09007e
            public const int toolbar = 2131296382;
            
            // aapt resource value: 0x7f090079
            public const int toolbar2 = 2131296377;
            
            // aapt resource value: 0x7f090129
            public const int toolbar_internal = 2131296553;
            
            // aapt resource value: 0x7f090030
            public const int top = 2131296304;
            
            // aapt resource value: 0x7f090054
            public const int topPanel = 2131296340;
            
            // aapt resource value: 0x7f0900c1
            public const int touch_outside = 2131296449;
            
            // aapt resource value: 0x7f0900b0
            public const int txt = 2131296432;
            
            // aapt resource value: 0x7f0900d9
            public const int txtArea = 2131296473;
            
            // aapt resource value: 0x7f0900a7
            public const int txt_cell = 2131296423;
            
            // aapt resource value: 0x7f0900ad
            public const int txt_code = 2131296429;
            
            // aapt resource value: 0x7f0900a2
            public const int txt_firstname = 2131296418;
            
            // aapt resource value: 0x7f0900a4
            public const int txt_lastname = 2131296420;
            
            // aapt resource value: 0x7f0900df
            public const int txt_phone = 2131296479;
            
            // aapt resource value: 0x7f090009
            public const int up = 2131296265;
            
            // aapt resource value: 0x7f09001f
            public const int useLogo = 2131296287;
            
            // aapt resource value: 0x7f09000a
            public const int view_offset_helper = 2131296266;
            
            // aapt resource value: 0x7f0900b7
            public const int webView = 2131296439;
            
            // aapt resource value: 0x7f0900aa
            public const int webview = 2131296426;
            
            // aapt resource value: 0x7f090014
            public const int wide = 2131296276;
            
            // aapt resource value: 0x7f09002e
            public const int withText = 2131296302;
            
            // aapt resource value: 0x7f090026
            public const int wrap_content = 2131296294;
            
            static Id() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Id() {
            }
        }
        
        public partial class Integer {
            
            // aapt resource value: 0x7f080001
            public const int abc_config_activityDefaultDur = 2131230721;
            
            // aapt resource value: 0x7f080002
            public const int abc_config_activityShortDur = 2131230722;
            
            // aapt resource value: 0x7f080006
            public const int app_bar_elevation_anim_duration = 2131230726;
            
            // aapt resource value: 0x7f080007
            public const int bottom_sheet_slide_duration = 2131230727;
            
            // aapt resource value: 0x7f080003
            public const int cancel_button_image_alpha = 2131230723;
            
            // aapt resource value: 0x7f080005
            public const int design_snackbar_text_max_lines = 2131230725;
            
            // aapt resource value: 0x7f080000
            public const int google_play_services_version = 2131230720;
            
            // aapt resource value: 0x7f080004
            public const int status_bar_notification_info_maxnum = 2131230724;
            
            static Integer() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Integer() {
            }
        }
        
        public partial class Layout {
            
            // aapt resource value: 0x7f030000
            public const int abc_action_bar_title_item = 2130903040;
            
            // aapt resource value: 0x7f030001
            public const int abc_action_bar_up_container = 2130903041;
            
            // aapt resource value: 0x7f030002
            public const int abc_action_bar_view_list_nav_layout = 2130903042;
            
            // aapt resource value: 0x7f030003
            public const int abc_action_menu_item_layout = 2130903043;
            
            // aapt resource value: 0x7f030004
            public const int abc_action_menu_layout = 2130903044;
            
            // aapt resource value: 0x7f030005
            public const int abc_action_mode_bar = 2130903045;
            
            // aapt resource value: 0x7f030006
            public const int abc_action_mode_close_item_material = 2130903046;
            
            // aapt resource value: 0x7f030007
            public const int abc_activity_chooser_view = 2130903047;
            
            // aapt resource value: 0x7f030008
            public const int abc_activity_chooser_view_list_item = 2130903048;
            
            // aapt resource value: 0x7f030009
            public const int abc_alert_dialog_button_bar_material = 2130903049;
            
            // aapt resource value: 0x7f03000a
            public const int abc_alert_dialog_material = 2130903050;
            
            // aapt resource value: 0x7f03000b
            public const int abc_dialog_title_material = 2130903051;
            
            // aapt resource value: 0x7f03000c
            public const int abc_expanded_menu_layout = 2130903052;
            
            // aapt resource value: 0x7f03000d
            public const int abc_list_menu_item_checkbox = 2130903053;
            
            // aapt resource value: 0x7f03000e
            public const int abc_list_menu_item_icon = 2130903054;
            
            // aapt resource value: 0x7f03000f
            public const int abc_list_menu_item_layout = 2130903055;
            
            // aapt resource value: 0x7f030010
            public const int abc_list_menu_item_radio = 2130903056;
            
            // aapt resource value: 0x7f030011
            public const int abc_popup_menu_header_item_layout = 2130903057;
            
            // aapt resource value: 0x7f030012
            public const int abc_popup_menu_item_layout = 2130903058;
            
            // aapt resource value: 0x7f030013
            public const int abc_screen_content_include = 2130903059;
            
            // aapt resource value: 0x7f030014
            public const int abc_screen_simple = 2130903060;
            
            // aapt resource value: 0x7f030015
            public const int abc_screen_simple_overlay_action_mode = 2130903061;
            
            // aapt resource value: 0x7f030016
            public const int abc_screen_toolbar = 2130903062;
            
            // aapt resource value: 0x7f030017
            public const int abc_search_dropdown_item_icons_2line = 2130903063;
            
            // aapt resource value: 0x7f030018
            public const int abc_search_view = 2130903064;
            
            // aapt resource value: 0x7f030019
            public const int abc_select_dialog_material = 2130903065;
            
            // aapt resource value: 0x7f03001a
            public const int activity_call = 2130903066;
            
            // aapt resource value: 0x7f03001b
            public const int activity_call_status = 2130903067;
            
            // aapt resource value: 0x7f03001c
            public const int activity_calls_status = 2130903068;
            
            // aapt resource value: 0x7f03001d
            public const int activity_calls_status_v2 = 2130903069;
            
            // aapt resource value: 0x7f03001e
            public const int activity_dashboard = 2130903070;
            
            // aapt resource value: 0x7f03001f
            public const int activity_debug = 2130903071;
            
            // aapt resource value: 0x7f030020
            public const int activity_invalid_session = 2130903072;
            
            // aapt resource value: 0x7f030021
            public const int activity_map = 2130903073;
            
            // aapt resource value: 0x7f030022
            public const int activity_register_account = 2130903074;
            
            // aapt resource value: 0x7f030023
            public const int activity_register_cell = 2130903075;
            
            // aapt resource value: 0x7f030024
            public const int activity_reject_terms = 2130903076;
            
            // aapt resource value: 0x7f030025
            public const int activity_startup = 2130903077;
            
            // aapt resource value: 0x7f030026
            public const int activity_termofuse = 2130903078;
            
            // aapt resource value: 0x7f030027
            public const int balloon_overlay = 2130903079;
            
            // aapt resource value: 0x7f030028
            public const int datepicker = 2130903080;
            
            // aapt resource value: 0x7f030029
            public const int design_bottom_sheet_dialog = 2130903081;
            
            // aapt resource value: 0x7f03002a
            public const int design_layout_snackbar = 2130903082;
            
            // aapt resource value: 0x7f03002b
            public const int design_layout_snackbar_include = 2130903083;
            
            // aapt resource value: 0x7f03002c
            public const int design_layout_tab_icon = 2130903084;
            
            // aapt resource value: 0x7f03002d
            public const int design_layout_tab_text = 2130903085;
            
            // aapt resource value: 0x7f03002e
            public const int design_menu_item_action_area = 2130903086;
            
            // aapt resource value: 0x7f03002f
            public const int design_navigation_item = 2130903087;
            
            // aapt resource value: 0x7f030030
            public const int design_navigation_item_header = 2130903088;
            
            // aapt resource value: 0x7f030031
            public const int design_navigation_item_separator = 2130903089;
            
            // aapt resource value: 0x7f030032
            public const int design_navigation_item_subheader = 2130903090;
            
            // aapt resource value: 0x7f030033
            public const int design_navigation_menu = 2130903091;
            
            // aapt resource value: 0x7f030034
            public const int design_navigation_menu_item = 2130903092;
            
            // aapt resource value: 0x7f030035
            public const int design_text_input_password_icon = 2130903093;
            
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
            
            // aapt resource value: 0x7f030047
            public const int fragment_call_options = 2130903111;
            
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
            
            // aapt resource value: 0x7f03004d
            public const int notification_media_action = 2130903117;
            
            // aapt resource value: 0x7f03004e
            public const int notification_media_cancel_action = 2130903118;
            
            // aapt resource value: 0x7f03004f
            public const int notification_template_big_media = 2130903119;
            
            // aapt resource value: 0x7f030050
            public const int notification_template_big_media_narrow = 2130903120;
            
            // aapt resource value: 0x7f030051
            public const int notification_template_lines = 2130903121;
            
            // aapt resource value: 0x7f030052
            public const int notification_template_media = 2130903122;
            
            // aapt resource value: 0x7f030053
            public const int notification_template_part_chronometer = 2130903123;
            
            // aapt resource value: 0x7f030054
            public const int notification_template_part_time = 2130903124;
            
            // aapt resource value: 0x7f030055
            public const int place_autocomplete_fragment = 2130903125;
            
            // aapt resource value: 0x7f030056
            public const int place_autocomplete_item_powered_by_google = 2130903126;
            
            // aapt resource value: 0x7f030057
            public const int place_autocomplete_item_prediction = 2130903127;
            
            // aapt resource value: 0x7f030058
            public const int place_autocomplete_progress = 2130903128;
            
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
            
            // aapt resource value: 0x7f030063
            public const int select_dialog_item_material = 2130903139;
            
            // aapt resource value: 0x7f030064
            public const int select_dialog_multichoice_material = 2130903140;
            
            // aapt resource value: 0x7f030065
            public const int select_dialog_singlechoice_material = 2130903141;
            
            // aapt resource value: 0x7f030066
            public const int spinner_item_dropdown = 2130903142;
            
            // aapt resource value: 0x7f030067
            public const int spinner_item_text = 2130903143;
            
            // aapt resource value: 0x7f030068
            public const int support_simple_spinner_dropdown_item = 2130903144;
            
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
        
        public partial class Menu {
            
            // aapt resource value: 0x7f0d0000
            public const int menu1 = 2131558400;
            
            // aapt resource value: 0x7f0d0001
            public const int menu_bottom_navigation = 2131558401;
            
            static Menu() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Menu() {
            }
        }
        
        public partial class String {
            
            // aapt resource value: 0x7f070046
            public const int ApplicationName = 2131165254;
            
            // aapt resource value: 0x7f070021
            public const int abc_action_bar_home_description = 2131165217;
            
            // aapt resource value: 0x7f070022
            public const int abc_action_bar_home_description_format = 2131165218;
            
            // aapt resource value: 0x7f070023
            public const int abc_action_bar_home_subtitle_description_format = 2131165219;
            
            // aapt resource value: 0x7f070024
            public const int abc_action_bar_up_description = 2131165220;
            
            // aapt resource value: 0x7f070025
            public const int abc_action_menu_overflow_description = 2131165221;
            
            // aapt resource value: 0x7f070026
            public const int abc_action_mode_done = 2131165222;
            
            // aapt resource value: 0x7f070027
            public const int abc_activity_chooser_view_see_all = 2131165223;
            
            // aapt resource value: 0x7f070028
            public const int abc_activitychooserview_choose_application = 2131165224;
            
            // aapt resource value: 0x7f070029
            public const int abc_capital_off = 2131165225;
            
            // aapt resource value: 0x7f07002a
            public const int abc_capital_on = 2131165226;
            
            // aapt resource value: 0x7f070036
            public const int abc_font_family_body_1_material = 2131165238;
            
            // aapt resource value: 0x7f070037
            public const int abc_font_family_body_2_material = 2131165239;
            
            // aapt resource value: 0x7f070038
            public const int abc_font_family_button_material = 2131165240;
            
            // aapt resource value: 0x7f070039
            public const int abc_font_family_caption_material = 2131165241;
            
            // aapt resource value: 0x7f07003a
            public const int abc_font_family_display_1_material = 2131165242;
            
            // aapt resource value: 0x7f07003b
            public const int abc_font_family_display_2_material = 2131165243;
            
            // aapt resource value: 0x7f07003c
            public const int abc_font_family_display_3_material = 2131165244;
            
            // aapt resource value: 0x7f07003d
            public const int abc_font_family_display_4_material = 2131165245;
            
            // aapt resource value: 0x7f07003e
            public const int abc_font_family_headline_material = 2131165246;
            
            // aapt resource value: 0x7f07003f
            public const int abc_font_family_menu_material = 2131165247;
            
            // aapt resource value: 0x7f070040
            public const int abc_font_family_subhead_material = 2131165248;
            
            // aapt resource value: 0x7f070041
            public const int abc_font_family_title_material = 2131165249;
            
            // aapt resource value: 0x7f07002b
            public const int abc_search_hint = 2131165227;
            
            // aapt resource value: 0x7f07002c
            public const int abc_searchview_description_clear = 2131165228;
            
            // aapt resource value: 0x7f07002d
            public const int abc_searchview_description_query = 2131165229;
            
            // aapt resource value: 0x7f07002e
            public const int abc_searchview_description_search = 2131165230;
            
            // aapt resource value: 0x7f07002f
            public const int abc_searchview_description_submit = 2131165231;
            
            // aapt resource value: 0x7f070030
            public const int abc_searchview_description_voice = 2131165232;
            
            // aapt resource value: 0x7f070031
            public const int abc_shareactionprovider_share_with = 2131165233;
            
            // aapt resource value: 0x7f070032
            public const int abc_shareactionprovider_share_with_application = 2131165234;
            
            // aapt resource value: 0x7f070033
            public const int abc_toolbar_collapse_description = 2131165235;
            
            // aapt resource value: 0x7f0700b6
            public const int accept = 2131165366;
            
            // aapt resource value: 0x7f07004b
            public const int activity_title_call_status = 2131165259;
            
            // aapt resource value: 0x7f070097
            public const int activity_title_call_taxi = 2131165335;
            
            // aapt resource value: 0x7f07004a
            public const int activity_title_calls_status = 2131165258;
            
            // aapt resource value: 0x7f070049
            public const int activity_title_dashboard = 2131165257;
            
            // aapt resource value: 0x7f070098
            public const int activity_title_register_cell = 2131165336;
            
            // aapt resource value: 0x7f07004c
            public const int activity_title_termofuse = 2131165260;
            
            // aapt resource value: 0x7f070045
            public const int activity_transition_duration = 2131165253;
            
            // aapt resource value: 0x7f070047
            public const int msg_to_use_alladex = 2131165255;
            
            // aapt resource value: 0x7f070048
            public const int or = 2131165256;
            
            // aapt resource value: 0x7f0700c5
            public const int address = 2131165381;
            
            // aapt resource value: 0x7f070091
            public const int animal = 2131165329;
            
            // aapt resource value: 0x7f070042
            public const int appbar_scrolling_view_behavior = 2131165250;
            
            // aapt resource value: 0x7f070003
            public const int auth_google_play_services_client_facebook_display_name = 2131165187;
            
            // aapt resource value: 0x7f070002
            public const int auth_google_play_services_client_google_display_name = 2131165186;
            
            // aapt resource value: 0x7f0700c2
            public const int back_again_exit = 2131165378;
            
            // aapt resource value: 0x7f0700b1
            public const int back_to_registration = 2131165361;
            
            // aapt resource value: 0x7f070043
            public const int bottom_sheet_behavior = 2131165251;
            
            // aapt resource value: 0x7f070052
            public const int call = 2131165266;
            
            // aapt resource value: 0x7f0700aa
            public const int call_us = 2131165354;
            
            // aapt resource value: 0x7f070054
            public const int cancel = 2131165268;
            
            // aapt resource value: 0x7f07005b
            public const int cancel_trip = 2131165275;
            
            // aapt resource value: 0x7f070044
            public const int character_counter_pattern = 2131165252;
            
            // aapt resource value: 0x7f07008e
            public const int choose = 2131165326;
            
            // aapt resource value: 0x7f070053
            public const int close = 2131165267;
            
            // aapt resource value: 0x7f07001a
            public const int common_google_play_services_api_unavailable_text = 2131165210;
            
            // aapt resource value: 0x7f07000c
            public const int common_google_play_services_enable_button = 2131165196;
            
            // aapt resource value: 0x7f07000b
            public const int common_google_play_services_enable_text = 2131165195;
            
            // aapt resource value: 0x7f07000a
            public const int common_google_play_services_enable_title = 2131165194;
            
            // aapt resource value: 0x7f070009
            public const int common_google_play_services_install_button = 2131165193;
            
            // aapt resource value: 0x7f070007
            public const int common_google_play_services_install_text_phone = 2131165191;
            
            // aapt resource value: 0x7f070008
            public const int common_google_play_services_install_text_tablet = 2131165192;
            
            // aapt resource value: 0x7f070006
            public const int common_google_play_services_install_title = 2131165190;
            
            // aapt resource value: 0x7f070015
            public const int common_google_play_services_invalid_account_text = 2131165205;
            
            // aapt resource value: 0x7f070014
            public const int common_google_play_services_invalid_account_title = 2131165204;
            
            // aapt resource value: 0x7f070013
            public const int common_google_play_services_network_error_text = 2131165203;
            
            // aapt resource value: 0x7f070012
            public const int common_google_play_services_network_error_title = 2131165202;
            
            // aapt resource value: 0x7f070005
            public const int common_google_play_services_notification_ticker = 2131165189;
            
            // aapt resource value: 0x7f07001e
            public const int common_google_play_services_restricted_profile_text = 2131165214;
            
            // aapt resource value: 0x7f07001d
            public const int common_google_play_services_restricted_profile_title = 2131165213;
            
            // aapt resource value: 0x7f07001c
            public const int common_google_play_services_sign_in_failed_text = 2131165212;
            
            // aapt resource value: 0x7f07001b
            public const int common_google_play_services_sign_in_failed_title = 2131165211;
            
            // aapt resource value: 0x7f070004
            public const int common_google_play_services_unknown_issue = 2131165188;
            
            // aapt resource value: 0x7f070017
            public const int common_google_play_services_unsupported_text = 2131165207;
            
            // aapt resource value: 0x7f070016
            public const int common_google_play_services_unsupported_title = 2131165206;
            
            // aapt resource value: 0x7f070018
            public const int common_google_play_services_update_button = 2131165208;
            
            // aapt resource value: 0x7f07000e
            public const int common_google_play_services_update_text = 2131165198;
            
            // aapt resource value: 0x7f07000d
            public const int common_google_play_services_update_title = 2131165197;
            
            // aapt resource value: 0x7f070011
            public const int common_google_play_services_updating_text = 2131165201;
            
            // aapt resource value: 0x7f070010
            public const int common_google_play_services_updating_title = 2131165200;
            
            // aapt resource value: 0x7f07000f
            public const int common_google_play_services_wear_update_text = 2131165199;
            
            // aapt resource value: 0x7f070019
            public const int common_open_on_phone = 2131165209;
            
            // aapt resource value: 0x7f07001f
            public const int common_signin_button_text = 2131165215;
            
            // aapt resource value: 0x7f070020
            public const int common_signin_button_text_long = 2131165216;
            
            // aapt resource value: 0x7f070057
            public const int complaint = 2131165271;
            
            // aapt resource value: 0x7f0700b5
            public const int confirm_terms = 2131165365;
            
            // aapt resource value: 0x7f0700b0
            public const int country = 2131165360;
            
            // aapt resource value: 0x7f0700bf
            public const int customerName = 2131165375;
            
            // aapt resource value: 0x7f0700bc
            public const int date_format = 2131165372;
            
            // aapt resource value: 0x7f0700bd
            public const int describe_complaint = 2131165373;
            
            // aapt resource value: 0x7f0700be
            public const int describe_lostobject = 2131165374;
            
            // aapt resource value: 0x7f0700af
            public const int destination = 2131165359;
            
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
            
            // aapt resource value: 0x7f0700a0
            public const int dlg_title_warning = 2131165344;
            
            // aapt resource value: 0x7f07005e
            public const int drop = 2131165278;
            
            // aapt resource value: 0x7f070061
            public const int drop_address = 2131165281;
            
            // aapt resource value: 0x7f0700a9
            public const int electric = 2131165353;
            
            // aapt resource value: 0x7f070084
            public const int err_call_animal_update = 2131165316;
            
            // aapt resource value: 0x7f070083
            public const int err_call_language_update = 2131165315;
            
            // aapt resource value: 0x7f070087
            public const int err_estimation_calculate_error = 2131165319;
            
            // aapt resource value: 0x7f07008b
            public const int err_field_required = 2131165323;
            
            // aapt resource value: 0x7f07008c
            public const int err_geolocate = 2131165324;
            
            // aapt resource value: 0x7f070081
            public const int err_internal_error = 2131165313;
            
            // aapt resource value: 0x7f070085
            public const int err_invalid_address = 2131165317;
            
            // aapt resource value: 0x7f070080
            public const int err_invalid_operation = 2131165312;
            
            // aapt resource value: 0x7f070088
            public const int err_invalid_session = 2131165320;
            
            // aapt resource value: 0x7f07007a
            public const int err_required = 2131165306;
            
            // aapt resource value: 0x7f070082
            public const int err_reservation_not_found = 2131165314;
            
            // aapt resource value: 0x7f070086
            public const int err_select_item = 2131165318;
            
            // aapt resource value: 0x7f07008a
            public const int err_select_payment = 2131165322;
            
            // aapt resource value: 0x7f07007d
            public const int err_validation_cell = 2131165309;
            
            // aapt resource value: 0x7f07007e
            public const int err_validation_code = 2131165310;
            
            // aapt resource value: 0x7f07007f
            public const int err_validation_date = 2131165311;
            
            // aapt resource value: 0x7f07007b
            public const int err_validation_first_name = 2131165307;
            
            // aapt resource value: 0x7f07007c
            public const int err_validation_last_name = 2131165308;
            
            // aapt resource value: 0x7f070089
            public const int err_validation_vehile_nature = 2131165321;
            
            // aapt resource value: 0x7f070051
            public const int estimate = 2131165265;
            
            // aapt resource value: 0x7f0700a4
            public const int firstname = 2131165348;
            
            // aapt resource value: 0x7f0700a7
            public const int gaz = 2131165351;
            
            // aapt resource value: 0x7f0700ca
            public const int has_animal = 2131165386;
            
            // aapt resource value: 0x7f0700b2
            public const int have_validation_code = 2131165362;
            
            // aapt resource value: 0x7f0700c1
            public const int hide_options = 2131165377;
            
            // aapt resource value: 0x7f0700a6
            public const int hint_addr_picker = 2131165350;
            
            // aapt resource value: 0x7f07005c
            public const int hint_phone = 2131165276;
            
            // aapt resource value: 0x7f0700a8
            public const int hybrid = 2131165352;
            
            // aapt resource value: 0x7f0700b9
            public const int invalid_email = 2131165369;
            
            // aapt resource value: 0x7f070092
            public const int language = 2131165330;
            
            // aapt resource value: 0x7f0700a5
            public const int lastname = 2131165349;
            
            // aapt resource value: 0x7f070059
            public const int lostObject = 2131165273;
            
            // aapt resource value: 0x7f070070
            public const int msg_beta_version = 2131165296;
            
            // aapt resource value: 0x7f07006b
            public const int msg_canceling_call = 2131165291;
            
            // aapt resource value: 0x7f07006e
            public const int msg_confirm_call = 2131165294;
            
            // aapt resource value: 0x7f070063
            public const int msg_contacting_server = 2131165283;
            
            // aapt resource value: 0x7f07006f
            public const int msg_current_calls_empty = 2131165295;
            
            // aapt resource value: 0x7f070069
            public const int msg_dashboard_loading = 2131165289;
            
            // aapt resource value: 0x7f070075
            public const int msg_empty_address = 2131165301;
            
            // aapt resource value: 0x7f070066
            public const int msg_enter_validation_code = 2131165286;
            
            // aapt resource value: 0x7f07006c
            public const int msg_gps_off = 2131165292;
            
            // aapt resource value: 0x7f07006d
            public const int msg_look_for_cars = 2131165293;
            
            // aapt resource value: 0x7f070068
            public const int msg_map_loading = 2131165288;
            
            // aapt resource value: 0x7f070071
            public const int msg_new_service = 2131165297;
            
            // aapt resource value: 0x7f070078
            public const int msg_no_services = 2131165304;
            
            // aapt resource value: 0x7f07006a
            public const int msg_payment = 2131165290;
            
            // aapt resource value: 0x7f070073
            public const int msg_reservation_outdated = 2131165299;
            
            // aapt resource value: 0x7f070065
            public const int msg_retrieving_reservation = 2131165285;
            
            // aapt resource value: 0x7f070079
            public const int msg_select_service = 2131165305;
            
            // aapt resource value: 0x7f070072
            public const int msg_sending_comment = 2131165298;
            
            // aapt resource value: 0x7f070077
            public const int msg_service_not_found = 2131165303;
            
            // aapt resource value: 0x7f070074
            public const int msg_unknown_address = 2131165300;
            
            // aapt resource value: 0x7f070067
            public const int msg_validating_code = 2131165287;
            
            // aapt resource value: 0x7f070076
            public const int msg_view_terms = 2131165302;
            
            // aapt resource value: 0x7f070064
            public const int msg_wait = 2131165284;
            
            // aapt resource value: 0x7f0700ac
            public const int my_orders = 2131165356;
            
            // aapt resource value: 0x7f07004e
            public const int no = 2131165262;
            
            // aapt resource value: 0x7f0700c3
            public const int note_for_driver = 2131165379;
            
            // aapt resource value: 0x7f07008f
            public const int now = 2131165327;
            
            // aapt resource value: 0x7f0700c9
            public const int order_for = 2131165385;
            
            // aapt resource value: 0x7f0700ae
            public const int origin = 2131165358;
            
            // aapt resource value: 0x7f0700c8
            public const int payment = 2131165384;
            
            // aapt resource value: 0x7f0700cb
            public const int permission_location = 2131165387;
            
            // aapt resource value: 0x7f07005d
            public const int pickup = 2131165277;
            
            // aapt resource value: 0x7f070060
            public const int pickup_address = 2131165280;
            
            // aapt resource value: 0x7f070001
            public const int place_autocomplete_clear_button = 2131165185;
            
            // aapt resource value: 0x7f070000
            public const int place_autocomplete_search_hint = 2131165184;
            
            // aapt resource value: 0x7f0700c4
            public const int press_for_note = 2131165380;
            
            // aapt resource value: 0x7f070058
            public const int rate = 2131165272;
            
            // aapt resource value: 0x7f0700ad
            public const int regions = 2131165357;
            
            // aapt resource value: 0x7f0700b7
            public const int reject = 2131165367;
            
            // aapt resource value: 0x7f070055
            public const int save = 2131165269;
            
            // aapt resource value: 0x7f070090
            public const int schedule = 2131165328;
            
            // aapt resource value: 0x7f070034
            public const int search_menu_title = 2131165236;
            
            // aapt resource value: 0x7f070096
            public const int select_address = 2131165334;
            
            // aapt resource value: 0x7f070093
            public const int select_languages = 2131165331;
            
            // aapt resource value: 0x7f070095
            public const int select_payment_types = 2131165333;
            
            // aapt resource value: 0x7f070094
            public const int select_vehilce_types = 2131165332;
            
            // aapt resource value: 0x7f07004f
            public const int send = 2131165263;
            
            // aapt resource value: 0x7f0700c6
            public const int service = 2131165382;
            
            // aapt resource value: 0x7f0700b4
            public const int service_footer_balloon = 2131165364;
            
            // aapt resource value: 0x7f0700b3
            public const int service_header_balloon = 2131165363;
            
            // aapt resource value: 0x7f0700ba
            public const int service_name = 2131165370;
            
            // aapt resource value: 0x7f07005f
            public const int services = 2131165279;
            
            // aapt resource value: 0x7f07005a
            public const int share = 2131165274;
            
            // aapt resource value: 0x7f0700c0
            public const int show_options = 2131165376;
            
            // aapt resource value: 0x7f070035
            public const int status_bar_notification_info_overflow = 2131165237;
            
            // aapt resource value: 0x7f0700bb
            public const int status_name = 2131165371;
            
            // aapt resource value: 0x7f07008d
            public const int today = 2131165325;
            
            // aapt resource value: 0x7f070056
            public const int upgrade = 2131165270;
            
            // aapt resource value: 0x7f070050
            public const int validate = 2131165264;
            
            // aapt resource value: 0x7f0700c7
            public const int vehicle = 2131165383;
            
            // aapt resource value: 0x7f0700a3
            public const int waitamoment = 2131165347;
            
            // aapt resource value: 0x7f07004d
            public const int yes = 2131165261;
            
            // aapt resource value: 0x7f070062
            public const int your_comment = 2131165282;
            
            // aapt resource value: 0x7f0700b8
            public const int your_email = 2131165368;
            
            // aapt resource value: 0x7f0700ab
            public const int your_suggestions = 2131165355;
            
            static String() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private String() {
            }
        }
    }
}
#pragma warning restore 1591
