#pragma warning disable 1591

namespace com.ixbetia.caligrafer {
	
	
	/// <summary>
	///  Aapt-generated resource designer.
	///  
	///  This will create a resource designer class and add it to your
	///  project.  It is re-run every time your application is built, so
	///  modify it only if you know what you are doing.  However, it is
	///  _complete_ regeneration, so do not use source control to maintain
	///  your changes; they will be lost the next time your project is built.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues() {
		}
		
		public partial class Array {
			
			// aapt resource value: 0x7f0c0003
			public const int contextmenu = 2131492867;
			
			// aapt resource value: 0x7f0c0001
			public const int countoptions = 2131492865;
			
			// aapt resource value: 0x7f0c0002
			public const int countvalues = 2131492866;
			
			// aapt resource value: 0x7f0c0005
			public const int language_array = 2131492869;
			
			// aapt resource value: 0x7f0c0006
			public const int languageNames = 2131492870;
			
			// aapt resource value: 0x7f0c0007
			public const int languageValues = 2131492871;
			
			// aapt resource value: 0x7f0c0004
			public const int placement_array = 2131492868;
			
			// aapt resource value: 0x7f0c0008
			public const int text_placement_values = 2131492872;
			
			// aapt resource value: 0x7f0c0009
			public const int text_placements = 2131492873;
			
			// aapt resource value: 0x7f0c0000
			public const int titles = 2131492864;
			
			static Array() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Array() {
			}
		}
		
		public partial class Attribute {
			
			// aapt resource value: 0x7f010000
			public const int adSize = 2130771968;
			
			// aapt resource value: 0x7f010001
			public const int adSizes = 2130771969;
			
			// aapt resource value: 0x7f010002
			public const int adUnitId = 2130771970;
			
			// aapt resource value: 0x7f01000a
			public const int font = 2130771978;
			
			// aapt resource value: 0x7f010003
			public const int fontProviderAuthority = 2130771971;
			
			// aapt resource value: 0x7f010006
			public const int fontProviderCerts = 2130771974;
			
			// aapt resource value: 0x7f010007
			public const int fontProviderFetchStrategy = 2130771975;
			
			// aapt resource value: 0x7f010008
			public const int fontProviderFetchTimeout = 2130771976;
			
			// aapt resource value: 0x7f010004
			public const int fontProviderPackage = 2130771972;
			
			// aapt resource value: 0x7f010005
			public const int fontProviderQuery = 2130771973;
			
			// aapt resource value: 0x7f010009
			public const int fontStyle = 2130771977;
			
			// aapt resource value: 0x7f01000b
			public const int fontWeight = 2130771979;
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public partial class Boolean {
			
			// aapt resource value: 0x7f070000
			public const int abc_action_bar_embed_tabs = 2131296256;
			
			static Boolean() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Boolean() {
			}
		}
		
		public partial class Color {
			
			// aapt resource value: 0x7f050007
			public const int background = 2131230727;
			
			// aapt resource value: 0x7f050009
			public const int circular_button_color = 2131230729;
			
			// aapt resource value: 0x7f050003
			public const int notification_action_color_filter = 2131230723;
			
			// aapt resource value: 0x7f050004
			public const int notification_icon_bg_color = 2131230724;
			
			// aapt resource value: 0x7f050000
			public const int notification_material_background_media_default_color = 2131230720;
			
			// aapt resource value: 0x7f050001
			public const int primary_text_default_material_dark = 2131230721;
			
			// aapt resource value: 0x7f050005
			public const int ripple_material_light = 2131230725;
			
			// aapt resource value: 0x7f050002
			public const int secondary_text_default_material_dark = 2131230722;
			
			// aapt resource value: 0x7f050006
			public const int secondary_text_default_material_light = 2131230726;
			
			// aapt resource value: 0x7f050008
			public const int text_color = 2131230728;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public partial class Dimension {
			
			// aapt resource value: 0x7f080004
			public const int compat_button_inset_horizontal_material = 2131361796;
			
			// aapt resource value: 0x7f080005
			public const int compat_button_inset_vertical_material = 2131361797;
			
			// aapt resource value: 0x7f080006
			public const int compat_button_padding_horizontal_material = 2131361798;
			
			// aapt resource value: 0x7f080007
			public const int compat_button_padding_vertical_material = 2131361799;
			
			// aapt resource value: 0x7f080008
			public const int compat_control_corner_material = 2131361800;
			
			// aapt resource value: 0x7f080009
			public const int notification_action_icon_size = 2131361801;
			
			// aapt resource value: 0x7f08000a
			public const int notification_action_text_size = 2131361802;
			
			// aapt resource value: 0x7f08000b
			public const int notification_big_circle_margin = 2131361803;
			
			// aapt resource value: 0x7f080001
			public const int notification_content_margin_start = 2131361793;
			
			// aapt resource value: 0x7f08000c
			public const int notification_large_icon_height = 2131361804;
			
			// aapt resource value: 0x7f08000d
			public const int notification_large_icon_width = 2131361805;
			
			// aapt resource value: 0x7f080002
			public const int notification_main_column_padding_top = 2131361794;
			
			// aapt resource value: 0x7f080003
			public const int notification_media_narrow_margin = 2131361795;
			
			// aapt resource value: 0x7f08000e
			public const int notification_right_icon_size = 2131361806;
			
			// aapt resource value: 0x7f080000
			public const int notification_right_side_padding_top = 2131361792;
			
			// aapt resource value: 0x7f08000f
			public const int notification_small_icon_background_padding = 2131361807;
			
			// aapt resource value: 0x7f080010
			public const int notification_small_icon_size_as_large = 2131361808;
			
			// aapt resource value: 0x7f080011
			public const int notification_subtext_size = 2131361809;
			
			// aapt resource value: 0x7f080012
			public const int notification_top_pad = 2131361810;
			
			// aapt resource value: 0x7f080013
			public const int notification_top_pad_large_text = 2131361811;
			
			static Dimension() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension() {
			}
		}
		
		public partial class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int ad = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int back_button = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int back_text = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int background = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int button_circular = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int button_green = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int button_white = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int circle_shape = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int drop_shadow = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int ic_settings_applications = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int ic_share = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int ic_user = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int loading = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int main = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int main_back = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int notification_action_background = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int notification_bg = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int notification_bg_low = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int notification_bg_low_normal = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int notification_bg_low_pressed = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int notification_bg_normal = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int notification_bg_normal_pressed = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int notification_icon_background = 2130837526;
			
			// aapt resource value: 0x7f02001c
			public const int notification_template_icon_bg = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int notification_template_icon_low_bg = 2130837533;
			
			// aapt resource value: 0x7f020017
			public const int notification_tile_bg = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int notify_panel_notification_icon_bg = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int progress_back = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int progress_circular = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int rotate = 2130837531;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public partial class Id {
			
			// aapt resource value: 0x7f090031
			public const int action0 = 2131427377;
			
			// aapt resource value: 0x7f09002e
			public const int action_container = 2131427374;
			
			// aapt resource value: 0x7f090035
			public const int action_divider = 2131427381;
			
			// aapt resource value: 0x7f09002f
			public const int action_image = 2131427375;
			
			// aapt resource value: 0x7f090045
			public const int action_settings = 2131427397;
			
			// aapt resource value: 0x7f090044
			public const int action_share = 2131427396;
			
			// aapt resource value: 0x7f090030
			public const int action_text = 2131427376;
			
			// aapt resource value: 0x7f09003f
			public const int actions = 2131427391;
			
			// aapt resource value: 0x7f09000e
			public const int adImage = 2131427342;
			
			// aapt resource value: 0x7f09002d
			public const int adView = 2131427373;
			
			// aapt resource value: 0x7f09000c
			public const int adaptImage = 2131427340;
			
			// aapt resource value: 0x7f09000a
			public const int adaptProgress = 2131427338;
			
			// aapt resource value: 0x7f09000b
			public const int adaptText = 2131427339;
			
			// aapt resource value: 0x7f090005
			public const int async = 2131427333;
			
			// aapt resource value: 0x7f090046
			public const int back = 2131427398;
			
			// aapt resource value: 0x7f090006
			public const int blocking = 2131427334;
			
			// aapt resource value: 0x7f090013
			public const int bottomBar = 2131427347;
			
			// aapt resource value: 0x7f09000d
			public const int bottomButton = 2131427341;
			
			// aapt resource value: 0x7f09001b
			public const int bottomButtons = 2131427355;
			
			// aapt resource value: 0x7f090028
			public const int btnBack = 2131427368;
			
			// aapt resource value: 0x7f09001c
			public const int btnBackInput = 2131427356;
			
			// aapt resource value: 0x7f090015
			public const int btnBackShare = 2131427349;
			
			// aapt resource value: 0x7f09001d
			public const int btnGetImages = 2131427357;
			
			// aapt resource value: 0x7f09002a
			public const int btnNext = 2131427370;
			
			// aapt resource value: 0x7f09002c
			public const int btnRotateImage = 2131427372;
			
			// aapt resource value: 0x7f090017
			public const int btnSave = 2131427351;
			
			// aapt resource value: 0x7f090026
			public const int btnSelectImage = 2131427366;
			
			// aapt resource value: 0x7f090016
			public const int btnShare = 2131427350;
			
			// aapt resource value: 0x7f09000f
			public const int btnSkipAd = 2131427343;
			
			// aapt resource value: 0x7f090027
			public const int btnTakePhoto = 2131427367;
			
			// aapt resource value: 0x7f090029
			public const int btnUpload = 2131427369;
			
			// aapt resource value: 0x7f09001f
			public const int btnUploadImage = 2131427359;
			
			// aapt resource value: 0x7f090047
			public const int button_skip = 2131427399;
			
			// aapt resource value: 0x7f090048
			public const int buttonShuffle = 2131427400;
			
			// aapt resource value: 0x7f090049
			public const int buttonSkipAdvt = 2131427401;
			
			// aapt resource value: 0x7f090032
			public const int cancel_action = 2131427378;
			
			// aapt resource value: 0x7f09004a
			public const int CardProgressBar = 2131427402;
			
			// aapt resource value: 0x7f09003a
			public const int chronometer = 2131427386;
			
			// aapt resource value: 0x7f09004b
			public const int edittextUserSeed = 2131427403;
			
			// aapt resource value: 0x7f090041
			public const int end_padder = 2131427393;
			
			// aapt resource value: 0x7f090007
			public const int forever = 2131427335;
			
			// aapt resource value: 0x7f090014
			public const int fullImage = 2131427348;
			
			// aapt resource value: 0x7f090043
			public const int header = 2131427395;
			
			// aapt resource value: 0x7f09003c
			public const int icon = 2131427388;
			
			// aapt resource value: 0x7f090040
			public const int icon_group = 2131427392;
			
			// aapt resource value: 0x7f09004c
			public const int imageview = 2131427404;
			
			// aapt resource value: 0x7f09004d
			public const int imageview_layout = 2131427405;
			
			// aapt resource value: 0x7f09004e
			public const int imgThemes = 2131427406;
			
			// aapt resource value: 0x7f09004f
			public const int ImgvAdvertisement = 2131427407;
			
			// aapt resource value: 0x7f09003b
			public const int info = 2131427387;
			
			// aapt resource value: 0x7f09001a
			public const int inputText = 2131427354;
			
			// aapt resource value: 0x7f090008
			public const int italic = 2131427336;
			
			// aapt resource value: 0x7f090000
			public const int line1 = 2131427328;
			
			// aapt resource value: 0x7f090001
			public const int line3 = 2131427329;
			
			// aapt resource value: 0x7f090050
			public const int list_view = 2131427408;
			
			// aapt resource value: 0x7f090010
			public const int listView = 2131427344;
			
			// aapt resource value: 0x7f090034
			public const int media_actions = 2131427380;
			
			// aapt resource value: 0x7f090051
			public const int nav_share_Image = 2131427409;
			
			// aapt resource value: 0x7f090052
			public const int navigation_enter_text = 2131427410;
			
			// aapt resource value: 0x7f090053
			public const int navigation_selection_page = 2131427411;
			
			// aapt resource value: 0x7f090054
			public const int navigation_show_images = 2131427412;
			
			// aapt resource value: 0x7f090055
			public const int navigation_templates = 2131427413;
			
			// aapt resource value: 0x7f090056
			public const int navigation_welcome_first_page = 2131427414;
			
			// aapt resource value: 0x7f090057
			public const int next = 2131427415;
			
			// aapt resource value: 0x7f090009
			public const int normal = 2131427337;
			
			// aapt resource value: 0x7f09003e
			public const int notification_background = 2131427390;
			
			// aapt resource value: 0x7f090037
			public const int notification_main_column = 2131427383;
			
			// aapt resource value: 0x7f090036
			public const int notification_main_column_container = 2131427382;
			
			// aapt resource value: 0x7f090058
			public const int progress_label = 2131427416;
			
			// aapt resource value: 0x7f090059
			public const int progressBar = 2131427417;
			
			// aapt resource value: 0x7f090011
			public const int progressBarHolder = 2131427345;
			
			// aapt resource value: 0x7f09005a
			public const int ProgressBarHolder = 2131427418;
			
			// aapt resource value: 0x7f090019
			public const int progressBarShare = 2131427353;
			
			// aapt resource value: 0x7f090018
			public const int progressBarShareHolder = 2131427352;
			
			// aapt resource value: 0x7f09002b
			public const int progressBarUpload = 2131427371;
			
			// aapt resource value: 0x7f090024
			public const int progressHolderTheme = 2131427364;
			
			// aapt resource value: 0x7f09003d
			public const int right_icon = 2131427389;
			
			// aapt resource value: 0x7f090038
			public const int right_side = 2131427384;
			
			// aapt resource value: 0x7f09005b
			public const int rotate = 2131427419;
			
			// aapt resource value: 0x7f09005c
			public const int select_all_theme = 2131427420;
			
			// aapt resource value: 0x7f09005d
			public const int select_new_theme = 2131427421;
			
			// aapt resource value: 0x7f09005e
			public const int selectAllThemeGridViewView = 2131427422;
			
			// aapt resource value: 0x7f09005f
			public const int selectimage = 2131427423;
			
			// aapt resource value: 0x7f090060
			public const int selectNewThemeGridViewView = 2131427424;
			
			// aapt resource value: 0x7f090033
			public const int status_bar_latest_event_content = 2131427379;
			
			// aapt resource value: 0x7f090061
			public const int takephoto = 2131427425;
			
			// aapt resource value: 0x7f090002
			public const int text = 2131427330;
			
			// aapt resource value: 0x7f090003
			public const int text2 = 2131427331;
			
			// aapt resource value: 0x7f090012
			public const int textProgressGetImages = 2131427346;
			
			// aapt resource value: 0x7f090062
			public const int themes_container = 2131427426;
			
			// aapt resource value: 0x7f090023
			public const int themeviewall = 2131427363;
			
			// aapt resource value: 0x7f090021
			public const int themeviewnew = 2131427361;
			
			// aapt resource value: 0x7f090039
			public const int time = 2131427385;
			
			// aapt resource value: 0x7f090004
			public const int title = 2131427332;
			
			// aapt resource value: 0x7f090022
			public const int titleAll = 2131427362;
			
			// aapt resource value: 0x7f090020
			public const int titleNew = 2131427360;
			
			// aapt resource value: 0x7f090063
			public const int tmpButton = 2131427427;
			
			// aapt resource value: 0x7f090025
			public const int topBar = 2131427365;
			
			// aapt resource value: 0x7f090042
			public const int txtTheme = 2131427394;
			
			// aapt resource value: 0x7f090064
			public const int upload = 2131427428;
			
			// aapt resource value: 0x7f09001e
			public const int viewPager = 2131427358;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public partial class Integer {
			
			// aapt resource value: 0x7f060001
			public const int cancel_button_image_alpha = 2131034113;
			
			// aapt resource value: 0x7f060000
			public const int google_play_services_version = 2131034112;
			
			// aapt resource value: 0x7f060002
			public const int status_bar_notification_info_maxnum = 2131034114;
			
			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public partial class Layout {
			
			// aapt resource value: 0x7f03001a
			public const int Advtlayout = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int fragment_edit_text = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int fragment_get_images = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int fragment_upload_image = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int Homelayout = 2130903070;
			
			// aapt resource value: 0x7f030000
			public const int image_adapter = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int layout_advt = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int layout_getimages = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int layout_image = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int layout_input = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int layout_main = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int layout_theme = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int layout_upload_image = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int list_item_admob = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int notification_action = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int notification_action_tombstone = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int notification_media_action = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int notification_media_cancel_action = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int notification_template_big_media = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int notification_template_big_media_custom = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int notification_template_big_media_narrow = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int notification_template_big_media_narrow_custom = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int notification_template_custom_big = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int notification_template_icon_group = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int notification_template_lines_media = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int notification_template_media = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int notification_template_media_custom = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int notification_template_part_chronometer = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int notification_template_part_time = 2130903063;
			
			// aapt resource value: 0x7f03001f
			public const int ShareImage_Layout = 2130903071;
			
			// aapt resource value: 0x7f030018
			public const int theme_adapter = 2130903064;
			
			// aapt resource value: 0x7f030020
			public const int themes_main = 2130903072;
			
			// aapt resource value: 0x7f030019
			public const int window_title = 2130903065;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public partial class Menu {
			
			// aapt resource value: 0x7f0f0000
			public const int menu_fullimage = 2131558400;
			
			// aapt resource value: 0x7f0f0001
			public const int menu_main = 2131558401;
			
			static Menu() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
		
		public partial class String {
			
			// aapt resource value: 0x7f0a0064
			public const int access_token = 2131099748;
			
			// aapt resource value: 0x7f0a0003
			public const int action_settings = 2131099651;
			
			// aapt resource value: 0x7f0a0004
			public const int action_share = 2131099652;
			
			// aapt resource value: 0x7f0a0065
			public const int adunit = 2131099749;
			
			// aapt resource value: 0x7f0a0066
			public const int adv_img_exit = 2131099750;
			
			// aapt resource value: 0x7f0a0067
			public const int Android = 2131099751;
			
			// aapt resource value: 0x7f0a000c
			public const int app_ad_id = 2131099660;
			
			// aapt resource value: 0x7f0a0068
			public const int app_em = 2131099752;
			
			// aapt resource value: 0x7f0a0002
			public const int app_name = 2131099650;
			
			// aapt resource value: 0x7f0a0069
			public const int app_proceed = 2131099753;
			
			// aapt resource value: 0x7f0a0005
			public const int app_settings = 2131099653;
			
			// aapt resource value: 0x7f0a006a
			public const int app_tag = 2131099754;
			
			// aapt resource value: 0x7f0a006b
			public const int app_toast_trylater = 2131099755;
			
			// aapt resource value: 0x7f0a006c
			public const int app_try_later = 2131099756;
			
			// aapt resource value: 0x7f0a006d
			public const int argument_exception_empty = 2131099757;
			
			// aapt resource value: 0x7f0a006e
			public const int argument_exception_url = 2131099758;
			
			// aapt resource value: 0x7f0a000e
			public const int banner_ad_test_id = 2131099662;
			
			// aapt resource value: 0x7f0a0010
			public const int banner_ad_unit_id = 2131099664;
			
			// aapt resource value: 0x7f0a006f
			public const int Caligrafer_FileProvider = 2131099759;
			
			// aapt resource value: 0x7f0a001e
			public const int camera_image = 2131099678;
			
			// aapt resource value: 0x7f0a0070
			public const int cant_load_image = 2131099760;
			
			// aapt resource value: 0x7f0a0071
			public const int cant_save = 2131099761;
			
			// aapt resource value: 0x7f0a0072
			public const int cant_share = 2131099762;
			
			// aapt resource value: 0x7f0a0000
			public const int common_google_play_services_unknown_issue = 2131099648;
			
			// aapt resource value: 0x7f0a0073
			public const int conf = 2131099763;
			
			// aapt resource value: 0x7f0a0074
			public const int content_disposition = 2131099764;
			
			// aapt resource value: 0x7f0a003b
			public const int context_share_image = 2131099707;
			
			// aapt resource value: 0x7f0a003c
			public const int context_view_image = 2131099708;
			
			// aapt resource value: 0x7f0a0075
			public const int countdown = 2131099765;
			
			// aapt resource value: 0x7f0a0076
			public const int default_theme_url = 2131099766;
			
			// aapt resource value: 0x7f0a0077
			public const int defaultFalseSharedPreferenceBoolean = 2131099767;
			
			// aapt resource value: 0x7f0a0078
			public const int defaultFontFamily = 2131099768;
			
			// aapt resource value: 0x7f0a0079
			public const int DestinationImagePath = 2131099769;
			
			// aapt resource value: 0x7f0a007a
			public const int device = 2131099770;
			
			// aapt resource value: 0x7f0a007b
			public const int empty_ = 2131099771;
			
			// aapt resource value: 0x7f0a007c
			public const int en_ = 2131099772;
			
			// aapt resource value: 0x7f0a007d
			public const int Error_caused_while_opening_images = 2131099773;
			
			// aapt resource value: 0x7f0a003e
			public const int exit_artwork_message = 2131099710;
			
			// aapt resource value: 0x7f0a003d
			public const int exit_artwork_title = 2131099709;
			
			// aapt resource value: 0x7f0a0040
			public const int exit_caligraferart_negative = 2131099712;
			
			// aapt resource value: 0x7f0a003f
			public const int exit_caligraferart_positive = 2131099711;
			
			// aapt resource value: 0x7f0a007e
			public const int Facing_problem_msg = 2131099774;
			
			// aapt resource value: 0x7f0a007f
			public const int firl = 2131099775;
			
			// aapt resource value: 0x7f0a0080
			public const int frag_edit = 2131099776;
			
			// aapt resource value: 0x7f0a0081
			public const int fullscreen_ad_unit_id = 2131099777;
			
			// aapt resource value: 0x7f0a0037
			public const int image_count_default = 2131099703;
			
			// aapt resource value: 0x7f0a003a
			public const int image_count_preference = 2131099706;
			
			// aapt resource value: 0x7f0a0039
			public const int image_count_summary = 2131099705;
			
			// aapt resource value: 0x7f0a0038
			public const int image_count_title = 2131099704;
			
			// aapt resource value: 0x7f0a0082
			public const int image_saved = 2131099778;
			
			// aapt resource value: 0x7f0a001c
			public const int image_uri = 2131099676;
			
			// aapt resource value: 0x7f0a001b
			public const int input_text = 2131099675;
			
			// aapt resource value: 0x7f0a0083
			public const int internal_client_key = 2131099779;
			
			// aapt resource value: 0x7f0a000d
			public const int interstitial_ad_test_id = 2131099661;
			
			// aapt resource value: 0x7f0a000f
			public const int interstitial_ad_unit_id = 2131099663;
			
			// aapt resource value: 0x7f0a0084
			public const int invalidCharactersForFontFamily = 2131099780;
			
			// aapt resource value: 0x7f0a0053
			public const int language_ass = 2131099731;
			
			// aapt resource value: 0x7f0a0054
			public const int language_ban = 2131099732;
			
			// aapt resource value: 0x7f0a0085
			public const int language_code = 2131099781;
			
			// aapt resource value: 0x7f0a0055
			public const int language_dev = 2131099733;
			
			// aapt resource value: 0x7f0a005b
			public const int language_eng = 2131099739;
			
			// aapt resource value: 0x7f0a005c
			public const int language_guj = 2131099740;
			
			// aapt resource value: 0x7f0a0057
			public const int language_hin = 2131099735;
			
			// aapt resource value: 0x7f0a005d
			public const int language_kan = 2131099741;
			
			// aapt resource value: 0x7f0a0058
			public const int language_kon = 2131099736;
			
			// aapt resource value: 0x7f0a0052
			public const int language_list_preference = 2131099730;
			
			// aapt resource value: 0x7f0a005e
			public const int language_mal = 2131099742;
			
			// aapt resource value: 0x7f0a005f
			public const int language_man = 2131099743;
			
			// aapt resource value: 0x7f0a0056
			public const int language_mar = 2131099734;
			
			// aapt resource value: 0x7f0a005a
			public const int language_nep = 2131099738;
			
			// aapt resource value: 0x7f0a0060
			public const int language_ori = 2131099744;
			
			// aapt resource value: 0x7f0a0061
			public const int language_pun = 2131099745;
			
			// aapt resource value: 0x7f0a0059
			public const int language_san = 2131099737;
			
			// aapt resource value: 0x7f0a0050
			public const int language_selection_negative = 2131099728;
			
			// aapt resource value: 0x7f0a004f
			public const int language_selection_positive = 2131099727;
			
			// aapt resource value: 0x7f0a0062
			public const int language_tam = 2131099746;
			
			// aapt resource value: 0x7f0a0063
			public const int language_tel = 2131099747;
			
			// aapt resource value: 0x7f0a0051
			public const int language_title = 2131099729;
			
			// aapt resource value: 0x7f0a0086
			public const int LanguageCode = 2131099782;
			
			// aapt resource value: 0x7f0a001f
			public const int msg_check_connection1 = 2131099679;
			
			// aapt resource value: 0x7f0a0020
			public const int msg_check_connection2 = 2131099680;
			
			// aapt resource value: 0x7f0a0021
			public const int msg_check_connection3 = 2131099681;
			
			// aapt resource value: 0x7f0a0032
			public const int msg_connection_lost = 2131099698;
			
			// aapt resource value: 0x7f0a0034
			public const int msg_connection_lost_message = 2131099700;
			
			// aapt resource value: 0x7f0a0036
			public const int msg_connection_lost_negative = 2131099702;
			
			// aapt resource value: 0x7f0a0035
			public const int msg_connection_lost_positive = 2131099701;
			
			// aapt resource value: 0x7f0a0033
			public const int msg_connection_lost_title = 2131099699;
			
			// aapt resource value: 0x7f0a0022
			public const int msg_connection_problem = 2131099682;
			
			// aapt resource value: 0x7f0a002d
			public const int msg_english_not_allowed = 2131099693;
			
			// aapt resource value: 0x7f0a002a
			public const int msg_save_image_successful = 2131099690;
			
			// aapt resource value: 0x7f0a0026
			public const int msg_unable_action = 2131099686;
			
			// aapt resource value: 0x7f0a002e
			public const int msg_unable_external_storage = 2131099694;
			
			// aapt resource value: 0x7f0a0023
			public const int msg_unable_getimages = 2131099683;
			
			// aapt resource value: 0x7f0a0024
			public const int msg_unable_load = 2131099684;
			
			// aapt resource value: 0x7f0a0027
			public const int msg_unable_load_image = 2131099687;
			
			// aapt resource value: 0x7f0a0025
			public const int msg_unable_load_settings = 2131099685;
			
			// aapt resource value: 0x7f0a0029
			public const int msg_unable_save_image = 2131099689;
			
			// aapt resource value: 0x7f0a002c
			public const int msg_unable_set_alignment = 2131099692;
			
			// aapt resource value: 0x7f0a002b
			public const int msg_unable_set_language = 2131099691;
			
			// aapt resource value: 0x7f0a0028
			public const int msg_unable_share_image = 2131099688;
			
			// aapt resource value: 0x7f0a002f
			public const int msg_unable_take_photo = 2131099695;
			
			// aapt resource value: 0x7f0a0030
			public const int msg_unable_upload_image = 2131099696;
			
			// aapt resource value: 0x7f0a0031
			public const int msg_upload_image_successful = 2131099697;
			
			// aapt resource value: 0x7f0a0087
			public const int nav_gallery = 2131099783;
			
			// aapt resource value: 0x7f0a0042
			public const int new_caligraferart_message = 2131099714;
			
			// aapt resource value: 0x7f0a0044
			public const int new_caligraferart_negative = 2131099716;
			
			// aapt resource value: 0x7f0a0043
			public const int new_caligraferart_positive = 2131099715;
			
			// aapt resource value: 0x7f0a0041
			public const int new_caligraferart_title = 2131099713;
			
			// aapt resource value: 0x7f0a0088
			public const int new_theme_message = 2131099784;
			
			// aapt resource value: 0x7f0a0089
			public const int no = 2131099785;
			
			// aapt resource value: 0x7f0a008a
			public const int Photos = 2131099786;
			
			// aapt resource value: 0x7f0a004c
			public const int placement_bottom = 2131099724;
			
			// aapt resource value: 0x7f0a0049
			public const int placement_full = 2131099721;
			
			// aapt resource value: 0x7f0a004d
			public const int placement_left = 2131099725;
			
			// aapt resource value: 0x7f0a004e
			public const int placement_middle = 2131099726;
			
			// aapt resource value: 0x7f0a004b
			public const int placement_right = 2131099723;
			
			// aapt resource value: 0x7f0a004a
			public const int placement_top = 2131099722;
			
			// aapt resource value: 0x7f0a008b
			public const int pleaseEnterSomeTextHere = 2131099787;
			
			// aapt resource value: 0x7f0a008c
			public const int ReferenceLetters = 2131099788;
			
			// aapt resource value: 0x7f0a008d
			public const int result = 2131099789;
			
			// aapt resource value: 0x7f0a008e
			public const int save_error_message = 2131099790;
			
			// aapt resource value: 0x7f0a008f
			public const int saved_language = 2131099791;
			
			// aapt resource value: 0x7f0a0090
			public const int saved_theme = 2131099792;
			
			// aapt resource value: 0x7f0a0091
			public const int saved_user_language = 2131099793;
			
			// aapt resource value: 0x7f0a0092
			public const int sec2 = 2131099794;
			
			// aapt resource value: 0x7f0a0047
			public const int seconds = 2131099719;
			
			// aapt resource value: 0x7f0a0093
			public const int select_language = 2131099795;
			
			// aapt resource value: 0x7f0a0094
			public const int SelectedImageReferenceLetter = 2131099796;
			
			// aapt resource value: 0x7f0a0095
			public const int SelectSignReference = 2131099797;
			
			// aapt resource value: 0x7f0a0096
			public const int service_path = 2131099798;
			
			// aapt resource value: 0x7f0a0097
			public const int share_error_message = 2131099799;
			
			// aapt resource value: 0x7f0a0098
			public const int share_via = 2131099800;
			
			// aapt resource value: 0x7f0a0099
			public const int sharedPreferenceDisplayLastImageListKey = 2131099801;
			
			// aapt resource value: 0x7f0a009a
			public const int sharedPreferenceNumberOfImagesKey = 2131099802;
			
			// aapt resource value: 0x7f0a009b
			public const int sharedPreferenceSelectedFontFamilyKey = 2131099803;
			
			// aapt resource value: 0x7f0a009c
			public const int sharedPreferenceUserInputKey = 2131099804;
			
			// aapt resource value: 0x7f0a0045
			public const int skip_ad = 2131099717;
			
			// aapt resource value: 0x7f0a0046
			public const int skip_in = 2131099718;
			
			// aapt resource value: 0x7f0a009d
			public const int slash = 2131099805;
			
			// aapt resource value: 0x7f0a009e
			public const int ST3 = 2131099806;
			
			// aapt resource value: 0x7f0a009f
			public const int static_images_path = 2131099807;
			
			// aapt resource value: 0x7f0a0001
			public const int status_bar_notification_info_overflow = 2131099649;
			
			// aapt resource value: 0x7f0a00a0
			public const int system_toast_network_operation_failed = 2131099808;
			
			// aapt resource value: 0x7f0a00a1
			public const int Tag = 2131099809;
			
			// aapt resource value: 0x7f0a00a2
			public const int text_placement = 2131099810;
			
			// aapt resource value: 0x7f0a0048
			public const int text_placement_preference = 2131099720;
			
			// aapt resource value: 0x7f0a00a3
			public const int text_placement_selection_close_btn = 2131099811;
			
			// aapt resource value: 0x7f0a00a4
			public const int text_placement_selection_title = 2131099812;
			
			// aapt resource value: 0x7f0a0008
			public const int theme_preference = 2131099656;
			
			// aapt resource value: 0x7f0a000b
			public const int theme_preference_default = 2131099659;
			
			// aapt resource value: 0x7f0a001a
			public const int themes = 2131099674;
			
			// aapt resource value: 0x7f0a00a5
			public const int translation_id = 2131099813;
			
			// aapt resource value: 0x7f0a0011
			public const int type_here = 2131099665;
			
			// aapt resource value: 0x7f0a00a6
			public const int unable_to_create_text_placement_dialog = 2131099814;
			
			// aapt resource value: 0x7f0a00a7
			public const int upload_error_message = 2131099815;
			
			// aapt resource value: 0x7f0a00a8
			public const int upload_fail_message = 2131099816;
			
			// aapt resource value: 0x7f0a0009
			public const int upload_filepath = 2131099657;
			
			// aapt resource value: 0x7f0a001d
			public const int upload_image = 2131099677;
			
			// aapt resource value: 0x7f0a00a9
			public const int upload_success_message = 2131099817;
			
			// aapt resource value: 0x7f0a000a
			public const int uploaded_filepath = 2131099658;
			
			// aapt resource value: 0x7f0a00aa
			public const int uploaded_image_path = 2131099818;
			
			// aapt resource value: 0x7f0a00ab
			public const int uploaded_image_url = 2131099819;
			
			// aapt resource value: 0x7f0a00ac
			public const int uri_base = 2131099820;
			
			// aapt resource value: 0x7f0a00ad
			public const int uri_get_images = 2131099821;
			
			// aapt resource value: 0x7f0a00ae
			public const int uri_get_themes = 2131099822;
			
			// aapt resource value: 0x7f0a00af
			public const int uri_images = 2131099823;
			
			// aapt resource value: 0x7f0a00b0
			public const int uri_upload_image = 2131099824;
			
			// aapt resource value: 0x7f0a0016
			public const int url_getimages = 2131099670;
			
			// aapt resource value: 0x7f0a0017
			public const int url_getthemes = 2131099671;
			
			// aapt resource value: 0x7f0a0014
			public const int url_images_folder = 2131099668;
			
			// aapt resource value: 0x7f0a0012
			public const int url_server = 2131099666;
			
			// aapt resource value: 0x7f0a0015
			public const int url_service = 2131099669;
			
			// aapt resource value: 0x7f0a0019
			public const int url_staticad = 2131099673;
			
			// aapt resource value: 0x7f0a0013
			public const int url_thumbimages_folder = 2131099667;
			
			// aapt resource value: 0x7f0a0018
			public const int url_uploadimage = 2131099672;
			
			// aapt resource value: 0x7f0a0006
			public const int user_preferences = 2131099654;
			
			// aapt resource value: 0x7f0a0007
			public const int user_preferences_summary = 2131099655;
			
			// aapt resource value: 0x7f0a00b1
			public const int want_to_share_message = 2131099825;
			
			// aapt resource value: 0x7f0a00b2
			public const int yes = 2131099826;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public partial class Style {
			
			// aapt resource value: 0x7f0b0010
			public const int ButtonText = 2131165200;
			
			// aapt resource value: 0x7f0b0006
			public const int TextAppearance_Compat_Notification = 2131165190;
			
			// aapt resource value: 0x7f0b0007
			public const int TextAppearance_Compat_Notification_Info = 2131165191;
			
			// aapt resource value: 0x7f0b0001
			public const int TextAppearance_Compat_Notification_Info_Media = 2131165185;
			
			// aapt resource value: 0x7f0b000c
			public const int TextAppearance_Compat_Notification_Line2 = 2131165196;
			
			// aapt resource value: 0x7f0b0005
			public const int TextAppearance_Compat_Notification_Line2_Media = 2131165189;
			
			// aapt resource value: 0x7f0b0002
			public const int TextAppearance_Compat_Notification_Media = 2131165186;
			
			// aapt resource value: 0x7f0b0008
			public const int TextAppearance_Compat_Notification_Time = 2131165192;
			
			// aapt resource value: 0x7f0b0003
			public const int TextAppearance_Compat_Notification_Time_Media = 2131165187;
			
			// aapt resource value: 0x7f0b0009
			public const int TextAppearance_Compat_Notification_Title = 2131165193;
			
			// aapt resource value: 0x7f0b0004
			public const int TextAppearance_Compat_Notification_Title_Media = 2131165188;
			
			// aapt resource value: 0x7f0b0000
			public const int Theme_IAPTheme = 2131165184;
			
			// aapt resource value: 0x7f0b000f
			public const int Theme_MainActivity = 2131165199;
			
			// aapt resource value: 0x7f0b000e
			public const int Theme_SplashActivity = 2131165198;
			
			// aapt resource value: 0x7f0b000a
			public const int Widget_Compat_NotificationActionContainer = 2131165194;
			
			// aapt resource value: 0x7f0b000b
			public const int Widget_Compat_NotificationActionText = 2131165195;
			
			// aapt resource value: 0x7f0b000d
			public const int WindowTitleBackground = 2131165197;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
		
		public partial class Xml {
			
			// aapt resource value: 0x7f040000
			public const int filepaths = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int preference_headers = 2130968577;
			
			// aapt resource value: 0x7f040002
			public const int user_preferences = 2130968578;
			
			static Xml() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml() {
			}
		}
		
		public partial class Styleable {
			
			public static int[] AdsAttrs = new int[] {
					2130771968,
					2130771969,
					2130771970};
			public const int AdsAttrs_adSize = 0;
			public const int AdsAttrs_adSizes = 1;
			public const int AdsAttrs_adUnitId = 2;
			
			public static int[] FontFamily = new int[] {
					2130771971,
					2130771972,
					2130771973,
					2130771974,
					2130771975,
					2130771976};
			public const int FontFamily_fontProviderAuthority = 0;
			public const int FontFamily_fontProviderCerts = 3;
			public const int FontFamily_fontProviderFetchStrategy = 4;
			public const int FontFamily_fontProviderFetchTimeout = 5;
			public const int FontFamily_fontProviderPackage = 1;
			public const int FontFamily_fontProviderQuery = 2;
			
			public static int[] FontFamilyFont = new int[] {
					2130771977,
					2130771978,
					2130771979};
			public const int FontFamilyFont_font = 1;
			public const int FontFamilyFont_fontStyle = 0;
			public const int FontFamilyFont_fontWeight = 2;
			
			static Styleable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable() {
			}
		}
	}
}
#pragma warning restore 1591
