#pragma warning disable 1591

namespace GarteDor.Droid.BaseClient {
    
    
    public partial class Resource {
        
        public partial class Animation {
            
            // aapt resource value: 0x7f040001
            public const int in_from_left = 2130968577;
            
            // aapt resource value: 0x7f040003
            public const int out_to_right = 2130968579;
            
            static Animation() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Animation() {
            }
        }
        
        public partial class Id {
            
            // aapt resource value: 0x7f09009b
            public const int acc = 2131296411;
            
            // aapt resource value: 0x7f090099
            public const int alt = 2131296409;
            
            // aapt resource value: 0x7f09009c
            public const int bear = 2131296412;
            
            // aapt resource value: 0x7f09007c
            public const int bottom_sheet = 2131296380;
            
            // aapt resource value: 0x7f0900ae
            public const int btn_back = 2131296430;
            
            // aapt resource value: 0x7f090094
            public const int btn_end_service = 2131296404;
            
            // aapt resource value: 0x7f0900a8
            public const int btn_have_code = 2131296424;
            
            // aapt resource value: 0x7f090091
            public const int btn_my_calls = 2131296401;
            
            // aapt resource value: 0x7f090095
            public const int btn_register = 2131296405;
            
            // aapt resource value: 0x7f0900a9
            public const int btn_send = 2131296425;
            
            // aapt resource value: 0x7f090093
            public const int btn_start_service = 2131296403;
            
            // aapt resource value: 0x7f090092
            public const int btn_suggest = 2131296402;
            
            // aapt resource value: 0x7f0900af
            public const int btn_validate_code = 2131296431;
            
            // aapt resource value: 0x7f0900ea
            public const int call_schedule_view = 2131296490;
            
            // aapt resource value: 0x7f09009d
            public const int count = 2131296413;
            
            // aapt resource value: 0x7f0900a5
            public const int ddl_country = 2131296421;
            
            // aapt resource value: 0x7f09007d
            public const int frgCallOption = 2131296381;
            
            // aapt resource value: 0x7f09007a
            public const int frgServiceCall = 2131296378;
            
            // aapt resource value: 0x7f09007b
            public const int frgServices = 2131296379;
            
            // aapt resource value: 0x7f090097
            public const int lat = 2131296407;
            
            // aapt resource value: 0x7f090098
            public const int longx = 2131296408;
            
            // aapt resource value: 0x7f09008b
            public const int map = 2131296395;
            
            // aapt resource value: 0x7f0900eb
            public const int others = 2131296491;
            
            // aapt resource value: 0x7f0900e6
            public const int pnl_details = 2131296486;
            
            // aapt resource value: 0x7f0900e7
            public const int pnl_note = 2131296487;
            
            // aapt resource value: 0x7f0900e9
            public const int pnl_payment_type = 2131296489;
            
            // aapt resource value: 0x7f0900a0
            public const int pnl_register = 2131296416;
            
            // aapt resource value: 0x7f0900ab
            public const int pnl_validate_code = 2131296427;
            
            // aapt resource value: 0x7f0900e8
            public const int pnl_vehicle_type = 2131296488;
            
            // aapt resource value: 0x7f09009a
            public const int speed = 2131296410;
            
            // aapt resource value: 0x7f0900f8
            public const int text = 2131296504;
            
            // aapt resource value: 0x7f090096
            public const int textView1 = 2131296406;
            
            // aapt resource value: 0x7f0900a6
            public const int til_cell = 2131296422;
            
            // aapt resource value: 0x7f0900ac
            public const int til_code = 2131296428;
            
            // aapt resource value: 0x7f0900a1
            public const int til_firstname = 2131296417;
            
            // aapt resource value: 0x7f0900a3
            public const int til_lastname = 2131296419;
            
            // aapt resource value: 0x7f090079
            public const int toolbar2 = 2131296377;
            
            // aapt resource value: 0x7f0900a7
            public const int txt_cell = 2131296423;
            
            // aapt resource value: 0x7f0900ad
            public const int txt_code = 2131296429;
            
            // aapt resource value: 0x7f0900a2
            public const int txt_firstname = 2131296418;
            
            // aapt resource value: 0x7f0900a4
            public const int txt_lastname = 2131296420;
            
            // aapt resource value: 0x7f0900aa
            public const int webview = 2131296426;
            
            static Id() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Id() {
            }
        }
        
        public partial class Layout {
            
            // aapt resource value: 0x7f03001a
            public const int activity_call = 2130903066;
            
            // aapt resource value: 0x7f03001e
            public const int activity_dashboard = 2130903070;
            
            // aapt resource value: 0x7f03001f
            public const int activity_debug = 2130903071;
            
            // aapt resource value: 0x7f030021
            public const int activity_map = 2130903073;
            
            // aapt resource value: 0x7f030022
            public const int activity_register_account = 2130903074;
            
            // aapt resource value: 0x7f030023
            public const int activity_register_cell = 2130903075;
            
            // aapt resource value: 0x7f030025
            public const int activity_startup = 2130903077;
            
            // aapt resource value: 0x7f030047
            public const int fragment_call_options = 2130903111;
            
            // aapt resource value: 0x7f030066
            public const int spinner_item_dropdown = 2130903142;
            
            // aapt resource value: 0x7f030067
            public const int spinner_item_text = 2130903143;
            
            static Layout() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Layout() {
            }
        }
        
        public partial class String {
            
            // aapt resource value: 0x7f070049
            public const int activity_title_dashboard = 2131165257;
            
            // aapt resource value: 0x7f0700c2
            public const int back_again_exit = 2131165378;
            
            // aapt resource value: 0x7f070053
            public const int close = 2131165267;
            
            // aapt resource value: 0x7f0700a0
            public const int dlg_title_warning = 2131165344;
            
            // aapt resource value: 0x7f07008b
            public const int err_field_required = 2131165323;
            
            // aapt resource value: 0x7f07008c
            public const int err_geolocate = 2131165324;
            
            // aapt resource value: 0x7f070080
            public const int err_invalid_operation = 2131165312;
            
            // aapt resource value: 0x7f070088
            public const int err_invalid_session = 2131165320;
            
            // aapt resource value: 0x7f07007a
            public const int err_required = 2131165306;
            
            // aapt resource value: 0x7f07007d
            public const int err_validation_cell = 2131165309;
            
            // aapt resource value: 0x7f07007b
            public const int err_validation_first_name = 2131165307;
            
            // aapt resource value: 0x7f07007c
            public const int err_validation_last_name = 2131165308;
            
            // aapt resource value: 0x7f070063
            public const int msg_contacting_server = 2131165283;
            
            // aapt resource value: 0x7f07006d
            public const int msg_look_for_cars = 2131165293;
            
            // aapt resource value: 0x7f070077
            public const int msg_service_not_found = 2131165303;
            
            // aapt resource value: 0x7f070067
            public const int msg_validating_code = 2131165287;
            
            // aapt resource value: 0x7f070064
            public const int msg_wait = 2131165284;
            
            // aapt resource value: 0x7f07004e
            public const int no = 2131165262;
            
            // aapt resource value: 0x7f07004d
            public const int yes = 2131165261;
            
            static String() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private String() {
            }
        }
        
        public partial class Style {
            
            // aapt resource value: 0x7f0b0000
            public const int AnimationDialogLeftRight = 2131427328;
            
            // aapt resource value: 0x7f0b0003
            public const int Dialog_GarteDor = 2131427331;
            
            static Style() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Style() {
            }
        }
    }
}
#pragma warning restore 1591
