/*
 * Exposes bitmap images as static read-only properties. Each getter asks the class's
 * ResourceManager for the object stored under a fixed string key, passes resourceCulture, and
 * casts the result to System.Drawing.Bitmap. The properties share only those two members and need
 * no call order. Every read performs a fresh lookup. A key absent from loadable resources yields
 * null, while an entry of another type makes the cast throw InvalidCastException.
 */
namespace Utilities.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Bitmaps {
        
        /// <summary>
        /// Every property in this class follows the same pattern: the getter passes a string
        /// literal to GetObject and casts the returned object. Only that literal decides which
        /// resource is loaded, so renaming the property alone leaves the lookup unchanged, and
        /// editing the literal alone points it at a different entry.
        /// </summary>
        public static System.Drawing.Bitmap tv_objekt_weg {
            // The getter has no setter partner, so callers can only read the image. Assigning to
            // the property is a compile-time error, and images can only be replaced by changing
            // the resource entries themselves.
            get {
                // GetObject searches the resource set for resourceCulture first, then falls back
                // through parent cultures to the neutral resources. With culture de-AT, for
                // example, it tries de-AT, then de, then the invariant set, and returns the first
                // entry found under the key.
                object obj = ResourceManager.GetObject("tv_objekt_weg", resourceCulture);
                // The parenthesised cast is a reference conversion. A null result stays null. An
                // entry of any other type stored under this key, such as an Icon or a byte array,
                // throws InvalidCastException here rather than at the caller.
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap tv_pdf {
            get {
                // If resourceCulture is null, GetObject uses the calling thread's
                // CurrentUICulture. The same property can then yield different bitmaps on threads
                // with different UI cultures, whenever localized variants of the entry exist.
                object obj = ResourceManager.GetObject("tv_pdf", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// No caching happens at this level: two reads of the property mean two GetObject calls.
        /// Callers that draw the image repeatedly can hold on to the returned reference instead of
        /// rereading the property each time.
        /// </summary>
        public static System.Drawing.Bitmap tv_phone {
            get {
                // The first read for a culture makes the ResourceManager locate and keep that
                // culture's resource set. Later reads of this or any other property in the class
                // reuse it, so only the first lookup pays the loading cost.
                object obj = ResourceManager.GetObject("tv_phone", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap tv_remove {
            get {
                // The key literal must match the entry name exactly. ResourceManager lookups are
                // case-sensitive unless its IgnoreCase property is set, so "tv_remove" and
                // "TV_Remove" would be treated as different entries.
                object obj = ResourceManager.GetObject("tv_remove", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap tv_shredder {
            get {
                object obj = ResourceManager.GetObject("tv_shredder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// tv_star_gray and the following tv_star_yellow are independent entries with independent
        /// lookups. Nothing in the code ties them together, so any pairing of the two is decided
        /// entirely by the caller.
        /// </summary>
        public static System.Drawing.Bitmap tv_star_gray {
            get {
                object obj = ResourceManager.GetObject("tv_star_gray", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap tv_star_yellow {
            get {
                object obj = ResourceManager.GetObject("tv_star_yellow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap tv_table {
            get {
                // For a key missing from an otherwise loadable resource set, GetObject returns
                // null. That null passes through the cast on the next line, and the failure
                // appears only when the caller dereferences the result.
                object obj = ResourceManager.GetObject("tv_table", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap tv_top {
            get {
                object obj = ResourceManager.GetObject("tv_top", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap tv_unberechnet {
            get {
                // If no resources at all can be found for the neutral culture, GetObject throws
                // MissingManifestResourceException rather than returning null. That exception
                // propagates out of this getter to whoever read the property.
                object obj = ResourceManager.GetObject("tv_unberechnet", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap tv_upload {
            get {
                object obj = ResourceManager.GetObject("tv_upload", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Because the getter is static, any read runs its lookup on the shared ResourceManager. No
        /// instance of Bitmaps is created or needed to reach the image.
        /// </summary>
        public static System.Drawing.Bitmap tv_verbucht {
            get {
                object obj = ResourceManager.GetObject("tv_verbucht", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap tv_vorausschau {
            get {
                object obj = ResourceManager.GetObject("tv_vorausschau", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap tv_vorlage_bearbeiten {
            get {
                object obj = ResourceManager.GetObject("tv_vorlage_bearbeiten", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The tv_vorschreibung_ properties from here through tv_vorschreibung_verbucht share a
        /// prefix, but each resolves its own key. An entry missing or mistyped for one of them
        /// leaves the others unaffected.
        /// </summary>
        public static System.Drawing.Bitmap tv_vorschreibung_berechnet {
            get {
                object obj = ResourceManager.GetObject("tv_vorschreibung_berechnet", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap tv_vorschreibung_list {
            get {
                object obj = ResourceManager.GetObject("tv_vorschreibung_list", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap tv_vorschreibung_oeffnen {
            get {
                // Each key is a separate compile-time literal, not built from the prefix. Changing
                // the prefix of the entry names therefore means editing every affected literal
                // individually.
                object obj = ResourceManager.GetObject("tv_vorschreibung_oeffnen", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap tv_vorschreibung_sperren {
            get {
                object obj = ResourceManager.GetObject("tv_vorschreibung_sperren", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap tv_vorschreibung_unberechnet {
            get {
                object obj = ResourceManager.GetObject("tv_vorschreibung_unberechnet", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap tv_vorschreibung_verbucht {
            get {
                object obj = ResourceManager.GetObject("tv_vorschreibung_verbucht", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap tv_zahlungsdaten {
            get {
                // Typing the local as object and casting on the next line keeps the library call
                // and the conversion separate. A wrong entry type is then reported at the cast,
                // with the lookup already completed.
                object obj = ResourceManager.GetObject("tv_zahlungsdaten", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap tv_zeitaufwand {
            get {
                object obj = ResourceManager.GetObject("tv_zeitaufwand", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// To add an image, follow this shape: a static Bitmap getter whose literal equals the
        /// resource entry name. The entry must also exist in the resources the ResourceManager
        /// reads, or the getter silently returns null.
        /// </summary>
        public static System.Drawing.Bitmap umbrella {
            get {
                object obj = ResourceManager.GetObject("umbrella", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap underle_dictionary {
            get {
                object obj = ResourceManager.GetObject("underle_dictionary", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap understanding {
            get {
                object obj = ResourceManager.GetObject("understanding", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap universal_binary {
            get {
                object obj = ResourceManager.GetObject("universal_binary", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Names such as update and user are ordinary identifiers, not C# keywords. They serve as
        /// property names without an @ prefix, and the matching key literals carry the same text.
        /// </summary>
        public static System.Drawing.Bitmap update {
            get {
                object obj = ResourceManager.GetObject("update", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// user and the user_ variants below it are distinct keys. Reading user never falls back to
        /// a variant and no variant falls back to user, because GetObject matches the whole key
        /// string.
        /// </summary>
        public static System.Drawing.Bitmap user {
            get {
                object obj = ResourceManager.GetObject("user", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The suffix after the underscore is part of the key. "user_add" and "user" are looked up
        /// separately, and GetObject performs no prefix or partial matching.
        /// </summary>
        public static System.Drawing.Bitmap user_add {
            get {
                object obj = ResourceManager.GetObject("user_add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap user_blondy {
            get {
                object obj = ResourceManager.GetObject("user_blondy", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap user_comment {
            get {
                object obj = ResourceManager.GetObject("user_comment", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap user_delete {
            get {
                object obj = ResourceManager.GetObject("user_delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap user_edit {
            get {
                object obj = ResourceManager.GetObject("user_edit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap user_female {
            get {
                object obj = ResourceManager.GetObject("user_female", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap user_go {
            get {
                object obj = ResourceManager.GetObject("user_go", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// user_gray, user_green, user_orange and user_red each return whatever image is stored
        /// under their key. The colour in the name is enforced nowhere in this code.
        /// </summary>
        public static System.Drawing.Bitmap user_gray {
            get {
                object obj = ResourceManager.GetObject("user_gray", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap user_green {
            get {
                object obj = ResourceManager.GetObject("user_green", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap user_maid {
            get {
                object obj = ResourceManager.GetObject("user_maid", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap user_orange {
            get {
                object obj = ResourceManager.GetObject("user_orange", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap user_policeman {
            get {
                object obj = ResourceManager.GetObject("user_policeman", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap user_red {
            get {
                object obj = ResourceManager.GetObject("user_red", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap user_silhouette {
            get {
                object obj = ResourceManager.GetObject("user_silhouette", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap user_suit {
            get {
                object obj = ResourceManager.GetObject("user_suit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// vbox returns exactly what GetObject finds under "vbox". Callers that need a particular
        /// pixel size or format must check or convert the returned Bitmap themselves, because no
        /// resizing happens here.
        /// </summary>
        public static System.Drawing.Bitmap vbox {
            get {
                object obj = ResourceManager.GetObject("vbox", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap vcard {
            get {
                object obj = ResourceManager.GetObject("vcard", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap vcard_add {
            get {
                object obj = ResourceManager.GetObject("vcard_add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap vcard_delete {
            get {
                object obj = ResourceManager.GetObject("vcard_delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap vcard_edit {
            get {
                object obj = ResourceManager.GetObject("vcard_edit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap vdividedbox {
            get {
                object obj = ResourceManager.GetObject("vdividedbox", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap vhs {
            get {
                object obj = ResourceManager.GetObject("vhs", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap video {
            get {
                object obj = ResourceManager.GetObject("video", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap video_mode {
            get {
                object obj = ResourceManager.GetObject("video_mode", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap viewstack {
            get {
                object obj = ResourceManager.GetObject("viewstack", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap virus_protection {
            get {
                object obj = ResourceManager.GetObject("virus_protection", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap visa {
            get {
                object obj = ResourceManager.GetObject("visa", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The digit in visa_2 is part of both the identifier and the key. It selects a separate
        /// entry from visa, and a lookup for one never returns the other.
        /// </summary>
        public static System.Drawing.Bitmap visa_2 {
            get {
                object obj = ResourceManager.GetObject("visa_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap visa_electron {
            get {
                object obj = ResourceManager.GetObject("visa_electron", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap vlc {
            get {
                object obj = ResourceManager.GetObject("vlc", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// vrule and vslider follow the same lookup and cast steps as every other property. A
        /// culture-specific copy of either entry, if present, takes precedence over the neutral
        /// one.
        /// </summary>
        public static System.Drawing.Bitmap vrule {
            get {
                object obj = ResourceManager.GetObject("vrule", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap vslider {
            get {
                object obj = ResourceManager.GetObject("vslider", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap walk {
            get {
                object obj = ResourceManager.GetObject("walk", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap wand {
            get {
                object obj = ResourceManager.GetObject("wand", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The weather_ properties from here through weather_sun each resolve their own key. Adding
        /// a new weather image requires both a new entry and a new getter, since no lookup is
        /// driven by the prefix.
        /// </summary>
        public static System.Drawing.Bitmap weather_clouds {
            get {
                object obj = ResourceManager.GetObject("weather_clouds", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap weather_cloudy {
            get {
                object obj = ResourceManager.GetObject("weather_cloudy", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap weather_lightning {
            get {
                object obj = ResourceManager.GetObject("weather_lightning", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap weather_rain {
            get {
                object obj = ResourceManager.GetObject("weather_rain", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap weather_snow {
            get {
                object obj = ResourceManager.GetObject("weather_snow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap weather_sun {
            get {
                object obj = ResourceManager.GetObject("weather_sun", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap web_concierge {
            get {
                object obj = ResourceManager.GetObject("web_concierge", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// webcam and its _add, _delete and _error variants are four independent lookups. Removing
        /// one entry makes only the matching getter return null.
        /// </summary>
        public static System.Drawing.Bitmap webcam {
            get {
                object obj = ResourceManager.GetObject("webcam", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap webcam_add {
            get {
                object obj = ResourceManager.GetObject("webcam_add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap webcam_delete {
            get {
                object obj = ResourceManager.GetObject("webcam_delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap webcam_error {
            get {
                object obj = ResourceManager.GetObject("webcam_error", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Like every getter here, weight returns the lookup result without inspecting it. A null
        /// or a wrong type is not replaced by a default image.
        /// </summary>
        public static System.Drawing.Bitmap weight {
            get {
                object obj = ResourceManager.GetObject("weight", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap whistle {
            get {
                object obj = ResourceManager.GetObject("whistle", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap widescreen {
            get {
                object obj = ResourceManager.GetObject("widescreen", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap widgets {
            get {
                object obj = ResourceManager.GetObject("widgets", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap windy {
            get {
                object obj = ResourceManager.GetObject("windy", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap wine_pairings {
            get {
                object obj = ResourceManager.GetObject("wine_pairings", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The winrar_ properties differ only in their key literals. A typo in one literal compiles
        /// without complaint and shows up at run time as a null result from that property alone.
        /// </summary>
        public static System.Drawing.Bitmap winrar_add {
            get {
                object obj = ResourceManager.GetObject("winrar_add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap winrar_extract {
            get {
                object obj = ResourceManager.GetObject("winrar_extract", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap winrar_view {
            get {
                object obj = ResourceManager.GetObject("winrar_view", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap wishlist_add {
            get {
                object obj = ResourceManager.GetObject("wishlist_add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// wizard, wordpress and wordpress_blog are matched on the whole key. "wordpress" does not
        /// match "wordpress_blog", so each needs its own entry.
        /// </summary>
        public static System.Drawing.Bitmap wizard {
            get {
                object obj = ResourceManager.GetObject("wizard", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap wordpress {
            get {
                object obj = ResourceManager.GetObject("wordpress", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap wordpress_blog {
            get {
                object obj = ResourceManager.GetObject("wordpress_blog", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap workspace {
            get {
                object obj = ResourceManager.GetObject("workspace", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// world and the world_ variants after it resolve against the same resourceCulture. A
        /// culture change between two reads can make them come from different localized sets.
        /// </summary>
        public static System.Drawing.Bitmap world {
            get {
                object obj = ResourceManager.GetObject("world", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap world_add {
            get {
                object obj = ResourceManager.GetObject("world_add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap world_delete {
            get {
                object obj = ResourceManager.GetObject("world_delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap world_edit {
            get {
                object obj = ResourceManager.GetObject("world_edit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap world_go {
            get {
                object obj = ResourceManager.GetObject("world_go", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap world_link {
            get {
                object obj = ResourceManager.GetObject("world_link", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The wrapping_ properties from here through wrapping_tight each perform a separate
        /// GetObject call. Showing all seven at once therefore means seven lookups unless the
        /// caller keeps the results.
        /// </summary>
        public static System.Drawing.Bitmap wrapping_behind {
            get {
                object obj = ResourceManager.GetObject("wrapping_behind", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap wrapping_between {
            get {
                object obj = ResourceManager.GetObject("wrapping_between", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap wrapping_edit {
            get {
                object obj = ResourceManager.GetObject("wrapping_edit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap wrapping_in_front {
            get {
                // The key "wrapping_in_front" contains two underscores. The literal must reproduce
                // the entry name character for character, including every underscore.
                object obj = ResourceManager.GetObject("wrapping_in_front", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap wrapping_inline {
            get {
                object obj = ResourceManager.GetObject("wrapping_inline", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap wrapping_magazine {
            get {
                object obj = ResourceManager.GetObject("wrapping_magazine", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap wrapping_square {
            get {
                object obj = ResourceManager.GetObject("wrapping_square", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap wrapping_tight {
            get {
                object obj = ResourceManager.GetObject("wrapping_tight", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// wrench and wrench_orange are separate entries. A culture-specific override of one does
        /// not override the other, because fallback is decided per key.
        /// </summary>
        public static System.Drawing.Bitmap wrench {
            get {
                object obj = ResourceManager.GetObject("wrench", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap wrench_orange {
            get {
                object obj = ResourceManager.GetObject("wrench_orange", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap www_page {
            get {
                object obj = ResourceManager.GetObject("www_page", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// xhtml and its _add, _delete, _go and _valid variants follow the same pattern. The
        /// property type promises Bitmap, so each entry must be stored as an image object for the
        /// cast to succeed.
        /// </summary>
        public static System.Drawing.Bitmap xhtml {
            get {
                object obj = ResourceManager.GetObject("xhtml", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap xhtml_add {
            get {
                object obj = ResourceManager.GetObject("xhtml_add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap xhtml_delete {
            get {
                object obj = ResourceManager.GetObject("xhtml_delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap xhtml_go {
            get {
                object obj = ResourceManager.GetObject("xhtml_go", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap xhtml_valid {
            get {
                object obj = ResourceManager.GetObject("xhtml_valid", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Zahlungsanweisung is the one property here whose name starts with a capital letter. Its
        /// key keeps the capital Z, and lowering it in the literal would miss the entry unless
        /// case-insensitive lookup is enabled.
        /// </summary>
        public static System.Drawing.Bitmap Zahlungsanweisung {
            get {
                object obj = ResourceManager.GetObject("Zahlungsanweisung", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The zoom_ properties from here through zoom_selection each pass their own literal. zoom
        /// itself is a separate entry, not a default for the variants.
        /// </summary>
        public static System.Drawing.Bitmap zoom {
            get {
                object obj = ResourceManager.GetObject("zoom", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap zoom_extend {
            get {
                object obj = ResourceManager.GetObject("zoom_extend", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap zoom_in {
            get {
                object obj = ResourceManager.GetObject("zoom_in", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap zoom_last {
            get {
                object obj = ResourceManager.GetObject("zoom_last", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap zoom_layer {
            get {
                object obj = ResourceManager.GetObject("zoom_layer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap zoom_out {
            get {
                object obj = ResourceManager.GetObject("zoom_out", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap zoom_refresh {
            get {
                object obj = ResourceManager.GetObject("zoom_refresh", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap zoom_selection {
            get {
                object obj = ResourceManager.GetObject("zoom_selection", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// pencil is declared after the zoom entries. The order of properties within the class has
        /// no effect on lookup or behaviour, since each getter names its key directly.
        /// </summary>
        public static System.Drawing.Bitmap pencil {
            get {
                object obj = ResourceManager.GetObject("pencil", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// sort_ascending and sort_descending are independent lookups. Nothing in the code
        /// guarantees that the two entries exist together, so each can return null on its own.
        /// </summary>
        public static System.Drawing.Bitmap sort_ascending {
            get {
                object obj = ResourceManager.GetObject("sort_ascending", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap sort_descending {
            get {
                object obj = ResourceManager.GetObject("sort_descending", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// table_row_insert, table_select_row and table_sheet all resolve through the same
        /// ResourceManager and resourceCulture. They are subject to the same fallback order from
        /// specific to parent to neutral culture.
        /// </summary>
        public static System.Drawing.Bitmap table_row_insert {
            get {
                object obj = ResourceManager.GetObject("table_row_insert", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap table_select_row {
            get {
                object obj = ResourceManager.GetObject("table_select_row", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap table_sheet {
            get {
                object obj = ResourceManager.GetObject("table_sheet", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// tv_disk_save belongs with the other tv_ keys by name but is declared last. Its getter
        /// behaves identically, returning the entry under "tv_disk_save" cast to Bitmap, or null
        /// when that entry is absent.
        /// </summary>
        public static System.Drawing.Bitmap tv_disk_save {
            get {
                object obj = ResourceManager.GetObject("tv_disk_save", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
