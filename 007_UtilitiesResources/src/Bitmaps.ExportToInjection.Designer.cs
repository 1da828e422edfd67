namespace Utilities.Resources {
    public partial class Bitmaps {
        
        public static System.Drawing.Bitmap export_excel {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("export_excel", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap extract_foreground_objects {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("extract_foreground_objects", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap eye {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("eye", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap factory {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("factory", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap fatcow {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("fatcow", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap fax {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("fax", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap feed {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("feed", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap feed_add {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("feed_add", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap feed_delete {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("feed_delete", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap feed_disk {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("feed_disk", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap feed_edit {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("feed_edit", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap feed_error {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("feed_error", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap feed_go {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("feed_go", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap feed_key {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("feed_key", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap feed_magnify {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("feed_magnify", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap female {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("female", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap file_manager {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("file_manager", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap film {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("film", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap film_add {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("film_add", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap film_delete {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("film_delete", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap film_edit {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("film_edit", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap film_error {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("film_error", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap film_go {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("film_go", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap film_key {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("film_key", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap film_link {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("film_link", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap film_save {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("film_save", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap filter {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("filter", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap filter_add {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("filter_add", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap filter_delete {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("filter_delete", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap finance {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("finance", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap find {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("find", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap find_32 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("find_32", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap fire {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("fire", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap fire_extinguisher {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("fire_extinguisher", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap firefox {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("firefox", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap firewall {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("firewall", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap firewall_burn {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("firewall_burn", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap flag_1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("flag_1", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap flag_2 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("flag_2", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap flag_3 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("flag_3", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap flag_blue {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("flag_blue", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap flag_finish {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("flag_finish", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap flag_green {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("flag_green", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap flag_orange {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("flag_orange", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap flag_pink {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("flag_pink", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap flag_purple {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("flag_purple", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap flag_red {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("flag_red", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap flag_yellow {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("flag_yellow", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap flashdisk {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("flashdisk", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap flashlight {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("flashlight", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap flashlight_shine {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("flashlight_shine", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap flask {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("flask", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap flask_empty {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("flask_empty", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap flex {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("flex", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap flex_builder {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("flex_builder", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap flickr {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("flickr", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap flood_it {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("flood_it", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap flower {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("flower", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap fog {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("fog", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap folder {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap folder_add {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder_add", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap folder_bell {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder_bell", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap folder_brick {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder_brick", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap folder_bug {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder_bug", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap folder_camera {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder_camera", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap folder_database {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder_database", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap folder_delete {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder_delete", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap folder_edit {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder_edit", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap folder_error {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder_error", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap folder_explore {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder_explore", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap folder_feed {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder_feed", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap folder_find {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder_find", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap folder_go {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder_go", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap folder_heart {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder_heart", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap folder_image {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder_image", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap folder_key {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder_key", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap folder_lightbulb {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder_lightbulb", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap folder_link {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder_link", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap folder_page {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder_page", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap folder_page_white {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder_page_white", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap folder_palette {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder_palette", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap folder_picture {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder_picture", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap folder_star {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder_star", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap folder_table {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder_table", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap folder_user {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder_user", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap folder_wrench {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder_wrench", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap folders {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folders", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap folders_explorer {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folders_explorer", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap font {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("font", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap font_add {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("font_add", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap font_colors {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("font_colors", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap font_delete {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("font_delete", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap font_go {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("font_go", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap font_red {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("font_red", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap font_red_delete {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("font_red_delete", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap font_subscript {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("font_subscript", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap font_superscript {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("font_superscript", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap form {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("form", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap formheading {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("formheading", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap ftp {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ftp", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap gas {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("gas", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap gcp {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("gcp", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap gcp_rms {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("gcp_rms", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap gear_in {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("gear_in", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap georectify {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("georectify", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap gift_add {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("gift_add", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap global_telecom {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("global_telecom", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap globe_model {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("globe_model", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap google {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("google", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap google_adsense {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("google_adsense", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap google_custom_search {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("google_custom_search", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap google_map {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("google_map", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap google_new {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("google_new", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap google_web_elements {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("google_web_elements", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap google_webmaster_tools {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("google_webmaster_tools", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap grass {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("grass", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap green {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("green", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap grid {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("grid", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap group {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("group", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap group_add {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("group_add", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap group_delete {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("group_delete", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap group_edit {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("group_edit", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap group_error {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("group_error", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap group_gear {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("group_gear", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap group_go {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("group_go", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap group_key {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("group_key", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap group_link {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("group_link", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap hammer {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("hammer", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap hand {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("hand", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap hand_point {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("hand_point", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap hand_point_090 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("hand_point_090", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap hand_point_180 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("hand_point_180", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap hand_point_270 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("hand_point_270", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap hand_property {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("hand_property", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap handbag {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("handbag", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap hat {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("hat", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap HausSchwarzH100 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("HausSchwarzH100", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap hbox {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("hbox", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap hdividedbox {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("hdividedbox", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap headphone {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("headphone", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap headphone_mic {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("headphone_mic", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap health {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("health", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap heart {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("heart", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap heart_add {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("heart_add", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap heart_delete {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("heart_delete", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap helmet {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("helmet", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap help {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("help", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap hlocchart {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("hlocchart", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap holly {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("holly", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap home_page {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("home_page", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap horizontal_list {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("horizontal_list", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap horoscopes {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("horoscopes", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap hostname {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("hostname", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap hot {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("hot", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap hotjobs {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("hotjobs", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap hourglass {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("hourglass", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap hourglass_add {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("hourglass_add", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap hourglass_delete {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("hourglass_delete", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap hourglass_go {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("hourglass_go", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap hourglass_link {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("hourglass_link", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap house {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("house", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap house_go {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("house_go", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap house_link {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("house_link", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap hrule {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("hrule", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap hslider {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("hslider", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap html {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("html", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap html_add {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("html_add", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap html_delete {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("html_delete", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap html_go {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("html_go", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap html_valid {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("html_valid", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap hummingbird {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("hummingbird", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap icecream {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("icecream", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap image {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("image", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap image_add {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("image_add", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap image_delete {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("image_delete", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap image_edit {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("image_edit", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap image_link {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("image_link", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap images {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("images", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap index_cards {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("index-cards", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap info_rhombus {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("info_rhombus", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap information {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("information", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap information32 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("information32", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap injection {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("injection", resourceCulture)));
            }
        }
    }
}
