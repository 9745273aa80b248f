#pragma warning disable 1591

namespace Ralsaza.Client.Android
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource
	{
		static Resource()
		{
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		public static void UpdateIdValues()
		{
		}
		public class Attribute
		{
			static Attribute()
			{
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Attribute() { }
			public const int background = 2130771969;
			public const int title = 2130771968;
			public const int vpiTabPageIndicatorStyle = 2130771970;
		}
		public class Color
		{
			static Color()
			{
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Color() { }
			public const int LockBackgroundLocked = 2130968601;
			public const int LockBackgroundNeutral = 2130968602;
			public const int LockBackgroundUnlocked = 2130968603;
			public const int LockDefault = 2130968604;
			public const int LockLocked = 2130968605;
			public const int LockNeutral = 2130968606;
			public const int LockUnlocked = 2130968607;
			public const int actionbar_background = 2130968576;
			public const int actionbar_button_background = 2130968577;
			public const int actionbargrey = 2130968587;
			public const int activity_background = 2130968578;
			public const int backgrounddialog = 2130968585;
			public const int black = 2130968598;
			public const int button_green = 2130968579;
			public const int button_grey_background = 2130968581;
			public const int button_grey_background_pressed = 2130968582;
			public const int button_pressed = 2130968580;
			public const int content_background = 2130968584;
			public const int content_header_background = 2130968583;
			public const int default_text_color = 2130968608;
			public const int lockColour = 2130968588;
			public const int lockViewLockedBackground = 2130968590;
			public const int lockViewLockedComponent = 2130968594;
			public const int lockViewOpenedBackground = 2130968592;
			public const int lockViewOpenedComponent = 2130968596;
			public const int lockViewUnlockedBackground = 2130968591;
			public const int lockViewUnlockedComponent = 2130968595;
			public const int lockViewUpdatingBackground = 2130968589;
			public const int lockViewUpdatingComponent = 2130968593;
			public const int row_background = 2130968597;
			public const int textcolor_gray = 2130968586;
			public const int white = 2130968599;
			public const int white_transparent_50percent = 2130968600;
		}
		public class Dimension
		{
			static Dimension()
			{
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Dimension() { }
			public const int activity_horizontal_margin = 2131034112;
			public const int activity_vertical_margin = 2131034113;
		}
		public class Drawable
		{
			static Drawable()
			{
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Drawable() { }
			public const int Menu = 2130837599;
			public const int Plus = 2130837600;
			public const int Reload = 2130837601;
			public const int action_0014 = 2130837504;
			public const int actionbar_accept = 2130837602;
			public const int actionbar_back = 2130837603;
			public const int actionbar_button = 2130837505;
			public const int actionbar_menu = 2130837604;
			public const int app_0021 = 2130837506;
			public const int app_0022 = 2130837507;
			public const int battery_good = 2130837605;
			public const int ralsaza_big_logo = 2130837508;
			public const int ralsaza_small_logo = 2130837509;
			public const int checkbox_indicator = 2130837510;
			public const int checkbox_sel = 2130837511;
			public const int checkbox_unsel = 2130837512;
			public const int chevron_left = 2130837606;
			public const int closebutton_background = 2130837513;
			public const int closebutton_background_pressed = 2130837514;
			public const int closebutton_indicator = 2130837515;
			public const int diacancelbutton_background = 2130837516;
			public const int diacancelbutton_background_pressed = 2130837517;
			public const int diacancelbutton_indicator = 2130837518;
			public const int dialog_rounded_edges = 2130837519;
			public const int dialog_title = 2130837520;
			public const int dialogbutton_divider = 2130837521;
			public const int dialogoutbutton_background = 2130837522;
			public const int dialogoutbutton_background_pressed = 2130837523;
			public const int dialogoutbutton_indicator = 2130837524;
			public const int doormanActionBarMenu = 2130837607;
			public const int doormanActionBarReload = 2130837608;
			public const int edit_text_holo_light = 2130837525;
			public const int ic_action_about_light = 2130837526;
			public const int ic_action_accept_light = 2130837527;
			public const int ic_action_allow_in_entrance = 2130837528;
			public const int ic_action_back_light = 2130837529;
			public const int ic_action_cancel_light = 2130837530;
			public const int ic_action_codeactivated_light = 2130837531;
			public const int ic_action_codeblocked_light = 2130837532;
			public const int ic_action_edit = 2130837533;
			public const int ic_action_help_light = 2130837534;
			public const int ic_action_keyactivated_light = 2130837535;
			public const int ic_action_keyblocked_light = 2130837536;
			public const int ic_action_locked_light = 2130837537;
			public const int ic_action_logs = 2130837538;
			public const int ic_action_menu_light = 2130837539;
			public const int ic_action_new_light = 2130837540;
			public const int ic_action_refresh_light = 2130837541;
			public const int ic_action_save_light = 2130837542;
			public const int ic_action_schedule = 2130837543;
			public const int ic_action_unlocked_light = 2130837544;
			public const int ic_content_allow_in_entrance = 2130837545;
			public const int ic_content_code_activated = 2130837546;
			public const int ic_content_delete = 2130837547;
			public const int ic_content_edit = 2130837548;
			public const int ic_content_key_activated = 2130837549;
			public const int ic_content_logs = 2130837550;
			public const int ic_content_new = 2130837551;
			public const int ic_content_notification = 2130837552;
			public const int ic_content_schedule = 2130837553;
			public const int ic_content_send = 2130837554;
			public const int ic_infoarrow_down = 2130837555;
			public const int ic_infoarrow_up = 2130837556;
			public const int ic_launcher = 2130837557;
			public const int ic_module_about = 2130837558;
			public const int ic_module_booking = 2130837559;
			public const int ic_module_instructions = 2130837560;
			public const int ic_module_passage = 2130837561;
			public const int ic_module_usersettings = 2130837562;
			public const int ic_navigation_next_item_light = 2130837563;
			public const int ic_ok = 2130837609;
			public const int icon_back = 2130837610;
			public const int icon_menu = 2130837611;
			public const int indicator_battery_low = 2130837564;
			public const int journumbers = 2130837612;
			public const int lock_background = 2130837613;
			public const int lock_color = 2130837614;
			public const int locked = 2130837615;
			public const int logout_background = 2130837565;
			public const int logout_background_pressed = 2130837566;
			public const int logout_indicator = 2130837567;
			public const int menu = 2130837616;
			public const int noimage = 2130837568;
			public const int rounded_green_edges = 2130837569;
			public const int rounded_grey_edges = 2130837570;
			public const int rounded_grey_edges_pressed = 2130837571;
			public const int rounded_white_edges = 2130837572;
			public const int selector_btn_back = 2130837617;
			public const int selector_btn_menu_small = 2130837618;
			public const int selector_btn_new = 2130837619;
			public const int settingsbutton_background = 2130837573;
			public const int settingsbutton_background_pressed = 2130837574;
			public const int settingsbutton_indicator = 2130837575;
			public const int startscreen_0000 = 2130837576;
			public const int startscreen_0002 = 2130837577;
			public const int tab_indicator_ab = 2130837578;
			public const int tab_selected = 2130837579;
			public const int tab_selected_focused = 2130837580;
			public const int tab_selected_pressed = 2130837581;
			public const int tab_unselected = 2130837582;
			public const int tab_unselected_focused = 2130837583;
			public const int tab_unselected_pressed = 2130837584;
			public const int text_tab_indicator = 2130837585;
			public const int textfield_activated_holo_light = 2130837586;
			public const int textfield_default_holo_light = 2130837587;
			public const int textfield_disabled_focused_holo_light = 2130837588;
			public const int textfield_disabled_holo_light = 2130837589;
			public const int textfield_focused_holo_light = 2130837590;
			public const int textfield_multiline_activated_holo_light = 2130837591;
			public const int textfield_multiline_default_holo_light = 2130837592;
			public const int textfield_multiline_disabled_focused_holo_light = 2130837593;
			public const int textfield_multiline_disabled_holo_light = 2130837594;
			public const int textfield_multiline_focused_holo_light = 2130837595;
			public const int userbutton_background = 2130837596;
			public const int userbutton_background_pressed = 2130837597;
			public const int userbutton_indicator = 2130837598;
		}
		public class Id
		{
			static Id()
			{
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Id() { }
			public const int ActionBar = 2131165330;
			public const int ButtonCreateCode = 2131165331;
			public const int ButtonLogout = 2131165332;
			public const int DrawerLayout = 2131165333;
			public const int ImageViewKeyType = 2131165334;
			public const int ImageViewModuleLogo = 2131165335;
			public const int ImageViewMore = 2131165336;
			public const int Keys_Fragment_Key_TextView = 2131165337;
			public const int LayoutCredentials = 2131165338;
			public const int LayoutHelpline = 2131165339;
			public const int LayoutHelplineNumbers = 2131165340;
			public const int ListViewKeys = 2131165341;
			public const int ListViewMenu = 2131165342;
			public const int LockButtonView = 2131165343;
			public const int LockView = 2131165344;
			public const int Passage_Fragment_Events_EventView_DescriptionTextView = 2131165345;
			public const int Passage_Fragment_Events_EventView_ImageView = 2131165346;
			public const int Passage_Fragment_Events_EventView_TimeTextView = 2131165347;
			public const int Passage_Fragment_Events_EventView_UserTextView = 2131165348;
			public const int Passage_Fragment_Events_ListView = 2131165349;
			public const int Passage_Fragment_Keys_KeyView_ActivateButton = 2131165350;
			public const int Passage_Fragment_Keys_KeyView_ImageView = 2131165351;
			public const int Passage_Fragment_Keys_ListView = 2131165352;
			public const int Passage_Fragment_Lock_LockButtonView = 2131165353;
			public const int Passage_Fragment_Lock_LockView = 2131165354;
			public const int TextViewCopyright = 2131165355;
			public const int TextViewCreatedBy = 2131165356;
			public const int TextViewCurrentVersion = 2131165357;
			public const int TextViewJournumbers = 2131165358;
			public const int TextViewModuleName = 2131165359;
			public const int TextViewName = 2131165360;
			public const int actionbar_leftbutton = 2131165184;
			public const int actionbar_rightbutton = 2131165186;
			public const int bUnlock = 2131165361;
			public const int btnActivateKey = 2131165362;
			public const int btnChangePassword = 2131165363;
			public const int btnChangePincode = 2131165364;
			public const int btnChangeUsercode = 2131165365;
			public const int btnDelete = 2131165366;
			public const int btnEdit = 2131165367;
			public const int btnForgotPincode = 2131165368;
			public const int btnLogin = 2131165369;
			public const int btn_activate_or_deactivate = 2131165287;
			public const int btn_change_pincode = 2131165312;
			public const int btn_change_usercode = 2131165315;
			public const int btn_delete = 2131165214;
			public const int btn_edit = 2131165216;
			public const int btn_forgot_pincode = 2131165370;
			public const int btn_key_info_activate_or_deactivate = 2131165205;
			public const int btn_login = 2131165329;
			public const int btn_negative = 2131165371;
			public const int btn_positive = 2131165372;
			public const int btn_unlock = 2131165201;
			public const int buttonChangePassword = 2131165296;
			public const int buttonChangePinCode = 2131165295;
			public const int buttonClose = 2131165255;
			public const int buttonForgotPincode = 2131165221;
			public const int buttonLock = 2131165297;
			public const int buttonLogout = 2131165269;
			public const int buttonNegative = 2131165265;
			public const int buttonPositive = 2131165266;
			public const int checkBoxShowDetails = 2131165253;
			public const int chk_from = 2131165225;
			public const int chk_to = 2131165229;
			public const int content = 2131165373;
			public const int custom_pincode = 2131165311;
			public const int custom_usercode = 2131165314;
			public const int datepicker_from = 2131165226;
			public const int datepicker_to = 2131165230;
			public const int dialogContent = 2131165262;
			public const int dialogHoriz = 2131165251;
			public const int dialog_changepassword = 2131165234;
			public const int digit_1 = 2131165374;
			public const int digit_2 = 2131165375;
			public const int digit_3 = 2131165376;
			public const int digit_4 = 2131165377;
			public const int digit_5 = 2131165378;
			public const int digit_6 = 2131165379;
			public const int doormanActionBar = 2131165188;
			public const int doormanActionBarBack = 2131165380;
			public const int doormanActionBarForward = 2131165381;
			public const int doormanActionBarTitle = 2131165382;
			public const int drawer_layout = 2131165187;
			public const int dummycontentLoginView = 2131165383;
			public const int editTextNewPassword = 2131165238;
			public const int editTextOldPassword = 2131165236;
			public const int editTextPassword = 2131165249;
			public const int editTextPin1 = 2131165272;
			public const int editTextPin2 = 2131165273;
			public const int editTextPin3 = 2131165274;
			public const int editTextPin4 = 2131165275;
			public const int editTextVerifyPassword = 2131165240;
			public const int errormessage_layout = 2131165250;
			public const int event_icon = 2131165277;
			public const int event_subtitle = 2131165280;
			public const int event_time = 2131165278;
			public const int event_title = 2131165279;
			public const int helplineLayout = 2131165197;
			public const int helplineNumbersLayout = 2131165200;
			public const int iconArea = 2131165276;
			public const int icon_entrance = 2131165210;
			public const int icon_key_type = 2131165206;
			public const int icon_logs = 2131165212;
			public const int icon_schedule = 2131165208;
			public const int icon_schedule_show_details = 2131165317;
			public const int imageView1 = 2131165220;
			public const int imageViewRalsazaLogo = 2131165270;
			public const int imageViewBigRalsazaLogo = 2131165189;
			public const int imageViewHelplineArrow = 2131165198;
			public const int imageViewNewCodeArrow = 2131165196;
			public const int indicator = 2131165384;
			public const int indicator_v2 = 2131165385;
			public const int keyIconArea = 2131165283;
			public const int key_icon = 2131165284;
			public const int key_info_contenttype = 2131165386;
			public const int key_info_icon = 2131165387;
			public const int key_info_lblallowcodeinentrancevalue = 2131165388;
			public const int key_info_lblinterval = 2131165389;
			public const int key_info_lblloggingvalue = 2131165390;
			public const int key_info_lblname = 2131165391;
			public const int key_info_mainLayout = 2131165392;
			public const int key_name = 2131165204;
			public const int label_from = 2131165393;
			public const int label_newpin = 2131165394;
			public const int label_newpwd = 2131165395;
			public const int label_oldpin = 2131165396;
			public const int label_oldpwd = 2131165397;
			public const int label_pincode = 2131165398;
			public const int label_to = 2131165399;
			public const int label_verifypin = 2131165400;
			public const int label_verifypwd = 2131165401;
			public const int layoutAllowCodeInEntrance = 2131165402;
			public const int layoutComplementWithPincode = 2131165403;
			public const int layoutPincode = 2131165404;
			public const int layoutUsercode = 2131165405;
			public const int layout_key = 2131165307;
			public const int layout_main = 2131165203;
			public const int layout_pincode_complement = 2131165310;
			public const int layout_usercode = 2131165313;
			public const int lblAboutCopyright = 2131165191;
			public const int lblAboutCreatedBy = 2131165190;
			public const int lblAboutVersion = 2131165192;
			public const int lblAllowCodeInEntrance = 2131165406;
			public const int lblAllowLogging = 2131165407;
			public const int lblComplementWithPincode = 2131165408;
			public const int lblCreated = 2131165409;
			public const int lblCurrentPassword = 2131165235;
			public const int lblCurrentPincode = 2131165241;
			public const int lblEnterPasswordPassword = 2131165248;
			public const int lblForgotPincodeNewPincode = 2131165257;
			public const int lblForgotPincodePassword = 2131165256;
			public const int lblForgotPincodeVerifyPincode = 2131165258;
			public const int lblHelplineInfo = 2131165199;
			public const int lblHigherSecurity = 2131165247;
			public const int lblInfo_AllowLogging = 2131165410;
			public const int lblInterval = 2131165411;
			public const int lblIntervalContent = 2131165412;
			public const int lblName = 2131165413;
			public const int lblNewCodeInfo = 2131165195;
			public const int lblNewPassword = 2131165237;
			public const int lblNewPincode = 2131165243;
			public const int lblPassword = 2131165414;
			public const int lblPincode = 2131165415;
			public const int lblServer = 2131165416;
			public const int lblSimpleLoginPincode = 2131165222;
			public const int lblType = 2131165417;
			public const int lblUsername = 2131165418;
			public const int lblVerifyPassword = 2131165239;
			public const int lblVerifyPincode = 2131165245;
			public const int lbl_delete_hint = 2131165217;
			public const int lbl_edit_hint = 2131165218;
			public const int lbl_password = 2131165325;
			public const int lbl_pincode = 2131165327;
			public const int lbl_pincode_complement = 2131165308;
			public const int lbl_question = 2131165267;
			public const int lbl_server = 2131165321;
			public const int lbl_username = 2131165323;
			public const int lbldeletelabel = 2131165419;
			public const int lbleditaccesslabel = 2131165420;
			public const int left_draw = 2131165268;
			public const int linearLayoutPincodeLogin = 2131165219;
			public const int listViewEvents = 2131165288;
			public const int listViewModules = 2131165271;
			public const int listViewUsers = 2131165299;
			public const int llHelplineNumberList = 2131165421;
			public const int llHelplineNumbers = 2131165422;
			public const int lockView1 = 2131165298;
			public const int module_icon = 2131165281;
			public const int module_title = 2131165282;
			public const int newCodeLayout = 2131165194;
			public const int newpin = 2131165423;
			public const int newpwd = 2131165424;
			public const int nextItemIconArea = 2131165285;
			public const int next_key_icon = 2131165286;
			public const int oldpin = 2131165425;
			public const int oldpwd = 2131165426;
			public const int pIndicator = 2131165427;
			public const int pPager = 2131165428;
			public const int pager = 2131165233;
			public const int pager_header = 2131165232;
			public const int pinCodeView1 = 2131165223;
			public const int pinCodeViewNew = 2131165244;
			public const int pinCodeViewOld = 2131165242;
			public const int pinCodeViewVerify = 2131165246;
			public const int pin_digit0 = 2131165429;
			public const int pin_digit1 = 2131165430;
			public const int pin_digit2 = 2131165431;
			public const int pin_digit3 = 2131165432;
			public const int pincode = 2131165433;
			public const int progressBar1 = 2131165260;
			public const int progressbar_layout = 2131165259;
			public const int relativeLayout1 = 2131165290;
			public const int rlCreateCode = 2131165434;
			public const int settingsMain = 2131165289;
			public const int singlebuttondialog_button = 2131165264;
			public const int singlebuttondialog_message = 2131165263;
			public const int singlebuttondialog_title = 2131165261;
			public const int switchAllowCodeInEntrance = 2131165435;
			public const int switchAllowLogging = 2131165436;
			public const int switchPincode = 2131165437;
			public const int switch_allow_code_in_entrance = 2131165318;
			public const int switch_allow_logging = 2131165319;
			public const int switch_pincode_complement = 2131165309;
			public const int tb_title = 2131165438;
			public const int textViewDetails = 2131165254;
			public const int textViewMessage = 2131165252;
			public const int textViewTitle = 2131165185;
			public const int timepicker_from = 2131165227;
			public const int timepicker_to = 2131165231;
			public const int tvCreateCodeInfo = 2131165439;
			public const int tvHelplineInfo = 2131165440;
			public const int txtName = 2131165441;
			public const int txtPassword = 2131165442;
			public const int txtServer = 2131165443;
			public const int txtUsername = 2131165444;
			public const int txt_digit0 = 2131165300;
			public const int txt_digit1 = 2131165301;
			public const int txt_digit2 = 2131165302;
			public const int txt_digit3 = 2131165303;
			public const int txt_digit4 = 2131165304;
			public const int txt_digit5 = 2131165305;
			public const int txt_entrance = 2131165211;
			public const int txt_from = 2131165224;
			public const int txt_info_allow_logging = 2131165320;
			public const int txt_key_type = 2131165207;
			public const int txt_logs = 2131165213;
			public const int txt_name = 2131165306;
			public const int txt_password = 2131165326;
			public const int txt_schedule = 2131165209;
			public const int txt_schedule_times = 2131165316;
			public const int txt_server = 2131165322;
			public const int txt_to = 2131165228;
			public const int txt_username = 2131165324;
			public const int user_created = 2131165294;
			public const int user_icon = 2131165291;
			public const int user_name = 2131165292;
			public const int user_type = 2131165293;
			public const int vKeyDetails = 2131165445;
			public const int verifypin = 2131165446;
			public const int verifypwd = 2131165447;
			public const int viewPincode = 2131165448;
			public const int viewUsercode = 2131165449;
			public const int view_fill = 2131165215;
			public const int view_key_details = 2131165202;
			public const int view_login = 2131165193;
			public const int view_pincode = 2131165328;
			public const int view_tab_v2 = 2131165450;
			public const int viewseperator1 = 2131165451;
		}
		public class Layout
		{
			static Layout()
			{
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Layout() { }
			public const int About = 2130903074;
			public const int ActivityKeyInfo = 2130903075;
			public const int ActivityTabLock = 2130903076;
			public const int Activity_Key_Details = 2130903077;
			public const int Activity_Passage_Journumbers = 2130903078;
			public const int Activity_Single_Lock = 2130903079;
			public const int DoormanActionBar = 2130903080;
			public const int HelplineNumber = 2130903081;
			public const int Instance_Helpline_Number = 2130903082;
			public const int Journumbers = 2130903083;
			public const int Login = 2130903084;
			public const int ModuleItem = 2130903085;
			public const int Passage_Fragment_Events = 2130903086;
			public const int Passage_Fragment_Events_EventView = 2130903087;
			public const int Passage_Fragment_Home = 2130903088;
			public const int Passage_Fragment_Keys = 2130903089;
			public const int Passage_Fragment_Keys_KeyView1 = 2130903090;
			public const int PinCodeView = 2130903091;
			public const int UserCodeView = 2130903092;
			public const int account_changepassword = 2130903093;
			public const int account_changepincode = 2130903094;
			public const int actionbar_custom = 2130903040;
			public const int activity_about = 2130903041;
			public const int activity_firstlogin = 2130903042;
			public const int activity_journumbers = 2130903043;
			public const int activity_key_details = 2130903044;
			public const int activity_key_info = 2130903045;
			public const int activity_pincodelogin = 2130903046;
			public const int activity_schedule = 2130903047;
			public const int activity_settings = 2130903048;
			public const int activity_singlelock = 2130903049;
			public const int button_journumber = 2130903050;
			public const int button_journumber_background = 2130903051;
			public const int dialog_changepassword = 2130903052;
			public const int dialog_changepincode = 2130903053;
			public const int dialog_enterpassword = 2130903054;
			public const int dialog_errordialog = 2130903055;
			public const int dialog_forgotpincode = 2130903056;
			public const int dialog_progressbar = 2130903057;
			public const int dialog_singlebuttonmessage = 2130903058;
			public const int dialog_twobuttonsmessage = 2130903059;
			public const int dialog_yesornoquestion = 2130903060;
			public const int list_item_key = 2130903095;
			public const int modules_menu = 2130903061;
			public const int passage_schedule = 2130903096;
			public const int pincode = 2130903097;
			public const int pincode_view = 2130903062;
			public const int row_event = 2130903063;
			public const int row_module = 2130903064;
			public const int row_user = 2130903065;
			public const int row_user_apiv0 = 2130903066;
			public const int tab_events = 2130903067;
			public const int tab_keys = 2130903098;
			public const int tab_mysettings = 2130903068;
			public const int tab_start = 2130903069;
			public const int tab_user = 2130903070;
			public const int tab_usersettings = 2130903099;
			public const int twobuttonsdialog = 2130903100;
			public const int usercode_view = 2130903071;
			public const int usersettings = 2130903101;
			public const int view_key_details = 2130903072;
			public const int view_keydetails = 2130903102;
			public const int view_login = 2130903073;
		}
		public class Style
		{
			static Style()
			{
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Style() { }
			public const int ActionBarTabStyle = 2131099653;
			public const int ActionBarTabStyle2 = 2131099654;
			public const int ActionBarTabTextStyle = 2131099655;
			public const int AppBaseTheme = 2131099648;
			public const int AppTheme = 2131099649;
			public const int MyActionBar = 2131099652;
			public const int Switch = 2131099659;
			public const int TabPageIndicator = 2131099657;
			public const int TabPageIndicator_Text = 2131099658;
			public const int Theme_Custom = 2131099666;
			public const int Widget = 2131099656;
			public const int key_details_icon = 2131099664;
			public const int key_details_text = 2131099665;
			public const int key_info_icon = 2131099660;
			public const int key_info_imagebutton = 2131099662;
			public const int key_info_imagebutton_hint = 2131099663;
			public const int key_info_text = 2131099661;
			public const int pinCode = 2131099651;
			public const int whiteText = 2131099650;
		}
		public class Styleable
		{
			static Styleable()
			{
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Styleable() { }
			public static int[] DoormanActionBar = new int[] {
        2130771968,
        2130771969};
			public const int DoormanActionBar_background = 1;
			public const int DoormanActionBar_title = 0;
			public static int[] ViewPagerIndicator = new int[] {
        2130771970};
			public const int ViewPagerIndicator_vpiTabPageIndicatorStyle = 0;
		}
	}
}
#pragma warning restore 1591
