#pragma warning disable 1591

namespace CustomActionButtons {
    
    
    /// <summary>
    ///  Wrapper class for the resource dictionary contained in resources.arsc
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
    public partial class Resource {
        static Resource() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
        
        public static void UpdateIdValues() {
        }
        
        /// <summary>
        ///  This class was extracted from one of these Xml sources:
        ///  Resources/values/attrs.xml
        /// </summary>
        public partial class Attribute {
            
            // aapt resource value: 0x7f010003
            public const int adSize = 2130771971;
            
            // aapt resource value: 0x7f010004
            public const int adSizes = 2130771972;
            
            // aapt resource value: 0x7f010005
            public const int adUnitId = 2130771973;
            
            // aapt resource value: 0x7f010002
            public const int circleCrop = 2130771970;
            
            // aapt resource value: 0x7f010001
            public const int imageAspectRatio = 2130771969;
            
            // aapt resource value: 0x7f010000
            public const int imageAspectRatioAdjust = 2130771968;
            
            static Attribute() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Attribute() {
            }
        }
        
        public partial class Drawable {
            
            // aapt resource value: 0x7f020000
            public const int ic_launcher = 2130837504;
            
            static Drawable() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Drawable() {
            }
        }
        
        public partial class Id {
            
            // aapt resource value: 0x7f080000
            public const int adjust_height = 2131230720;
            
            // aapt resource value: 0x7f080001
            public const int adjust_width = 2131230721;
            
            // aapt resource value: 0x7f080010
            public const int btnAccess = 2131230736;
            
            // aapt resource value: 0x7f080004
            public const int linearLayout1 = 2131230724;
            
            // aapt resource value: 0x7f080007
            public const int linearLayout2 = 2131230727;
            
            // aapt resource value: 0x7f08000a
            public const int linearLayout3 = 2131230730;
            
            // aapt resource value: 0x7f08000d
            public const int linearLayout4 = 2131230733;
            
            // aapt resource value: 0x7f08000f
            public const int lytAd = 2131230735;
            
            // aapt resource value: 0x7f080003
            public const int mainLayout = 2131230723;
            
            // aapt resource value: 0x7f080002
            public const int none = 2131230722;
            
            // aapt resource value: 0x7f080005
            public const int swBack = 2131230725;
            
            // aapt resource value: 0x7f080008
            public const int swHome = 2131230728;
            
            // aapt resource value: 0x7f08000b
            public const int swRecent = 2131230731;
            
            // aapt resource value: 0x7f08000e
            public const int swSearch = 2131230734;
            
            // aapt resource value: 0x7f080006
            public const int textView1 = 2131230726;
            
            // aapt resource value: 0x7f080009
            public const int textView2 = 2131230729;
            
            // aapt resource value: 0x7f08000c
            public const int textView3 = 2131230732;
            
            // aapt resource value: 0x7f080011
            public const int textView4 = 2131230737;
            
            static Id() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Id() {
            }
        }
        
        public partial class Integer {
            
            // aapt resource value: 0x7f060000
            public const int google_play_services_version = 2131099648;
            
            static Integer() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Integer() {
            }
        }
        
        public partial class Layout {
            
            // aapt resource value: 0x7f030000
            public const int Main = 2130903040;
            
            static Layout() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Layout() {
            }
        }
        
        public partial class String {
            
            // aapt resource value: 0x7f050005
            public const int accept = 2131034117;
            
            // aapt resource value: 0x7f050011
            public const int accept_button = 2131034129;
            
            // aapt resource value: 0x7f050013
            public const int accessibility_button = 2131034131;
            
            // aapt resource value: 0x7f050009
            public const int accessibility_service_description = 2131034121;
            
            // aapt resource value: 0x7f050001
            public const int auth_google_play_services_client_facebook_display_name = 2131034113;
            
            // aapt resource value: 0x7f050000
            public const int auth_google_play_services_client_google_display_name = 2131034112;
            
            // aapt resource value: 0x7f050012
            public const int cancel_button = 2131034130;
            
            // aapt resource value: 0x7f050002
            public const int common_google_play_services_unknown_issue = 2131034114;
            
            // aapt resource value: 0x7f050008
            public const int create_calendar_message = 2131034120;
            
            // aapt resource value: 0x7f050007
            public const int create_calendar_title = 2131034119;
            
            // aapt resource value: 0x7f050006
            public const int decline = 2131034118;
            
            // aapt resource value: 0x7f05000b
            public const int disable_back_button = 2131034123;
            
            // aapt resource value: 0x7f05000c
            public const int disable_home_button = 2131034124;
            
            // aapt resource value: 0x7f05000d
            public const int disable_recent_button = 2131034125;
            
            // aapt resource value: 0x7f05000e
            public const int disable_search_button = 2131034126;
            
            // aapt resource value: 0x7f050010
            public const int no_service_content = 2131034128;
            
            // aapt resource value: 0x7f05000f
            public const int no_service_title = 2131034127;
            
            // aapt resource value: 0x7f050004
            public const int store_picture_message = 2131034116;
            
            // aapt resource value: 0x7f050003
            public const int store_picture_title = 2131034115;
            
            // aapt resource value: 0x7f05000a
            public const int toolbar_help = 2131034122;
            
            static String() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private String() {
            }
        }
        
        public partial class Style {
            
            // aapt resource value: 0x7f070000
            public const int Theme_IAPTheme = 2131165184;
            
            static Style() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Style() {
            }
        }
        
        public partial class Xml {
            
            // aapt resource value: 0x7f040000
            public const int serviceconfig = 2130968576;
            
            static Xml() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Xml() {
            }
        }

        /// <summary>
        /// Attributes that are set on an <code><declare-styleable></code>.
        /// </summary>
        public partial class Styleable
        {
            /// <attr name="com.google.android.gms.ads.AdView_adSize" />
            public const int AdsAttrs_adSize = 0;
            /// <attr name="com.google.android.gms.ads.AdView_adSizes" />
            public const int AdsAttrs_adSizes = 1;
            /// <attr name="com.google.android.gms.ads.AdView_adUnitId" />
            public const int AdsAttrs_adUnitId = 2;
            /// <attr name="com.google.android.gms.ads.LoadingImageView_imageAspectRatioAdjust" />
            public const int LoadingImageView_imageAspectRatioAdjust = 0;
            /// <attr name="com.google.android.gms.ads.LoadingImageView_imageAspectRatio" />
            public const int LoadingImageView_imageAspectRatio = 1;
            /// <attr name="com.google.android.gms.ads.LoadingImageView_circleCrop" />
            public const int LoadingImageView_circleCrop = 2;


            static Styleable()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Styleable()
            {
            }
            /// <summary>
            /// <p>This symbol is the offset where the <c><attr>com.google.android.gms.ads.AdsAttrs_adSize</c>
            /// attribute's value can be found in the <c>AdsAttrs</c> array.
            ///  Attributes that can be used with adView tags.
            ///
            ///  <p>Must use the com.google.android.gms.ads namespace:
            ///  <code>xmlns:ads="http://schemas.android.com/apk/lib/com.google.android.gms.ads"
            ///  </code></p>
            ///
            ///  <p>This should be used by clients that are unaware of their package name.
            ///  See <a href="//goo.gl/8pYSMB">this doc for more information</a>.
            ///  <code>xmlns:ads="http://schemas.android.com/apk/res-auto"</code>
            ///  </p>
            /// <p>Must be one or more (separated by \'|\') of the following constant values.</p>
            /// <table><colgroup><col width="25%" /><col /><col /></colgroup>
            /// <tr so="jelly bean"><th>Constant</th><th>Value</th><th>Description</th></tr>
            /// <tr><td><code>AdSize.BANNER</code></td><td>0</td><td></td></tr>
            /// <tr><td><code>AdSize.FULL_BANNER</code></td><td>0</td><td></td></tr>
            /// <tr><td><code>AdSize.LARGE_BANNER</code></td><td>0</td><td></td></tr>
            /// <tr><td><code>AdSize.LEADERBOARD</code></td><td>0</td><td></td></tr>
            /// <tr><td><code>AdSize.MEDIUM_RECTANGLE</code></td><td>0</td><td></td></tr>
            /// <tr><td><code>AdSize.SMART_BANNER</code></td><td>0</td><td></td></tr>
            /// <tr><td><code>AdSize.WIDE_SKYSCRAPER</code></td><td>0</td><td></td></tr>
            /// </table>
            ///  <p />
            /// @attr name com.google.android.gms.ads.AdView_adSize
            /// </summary>
            public static int[] AdsAttrs = new int[] {
                        2130771971,
                        2130771972,
                        2130771973};
            /// <summary>
            ///  <p>This order must be kept in sync with the set of {@link #LoadingImageView} attributes
            ///  defined in the public attrs.xml. LoadingImageView must be defined here because it's used from
            ///  the internal code. See the Java documentation on LoadingImageView for information about
            ///  each attribute.
            /// <p>This symbol is the offset where the <c><attr>com.google.android.gms.ads.LoadingImageView_imageAspectRatioAdjust</c>
            /// attribute's value can be found in the <c>LoadingImageView</c> array.
            /// @attr name com.google.android.gms.ads.LoadingImageView_imageAspectRatioAdjust
            /// </summary>
            public static int[] LoadingImageView = new int[] {
                        2130771968,
                        2130771969,
                        2130771970};
            }
    }
}
#pragma warning restore 1591
