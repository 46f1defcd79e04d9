/*
 * Exposes brand icons as static properties, each pairing the FontAwesome6Brands font with a
 * one-character symbol string. Callers reach them through the nested classes, as Fa.Brands.Youtube
 * and the like. Nothing is cached: each read builds a new FontIcon through an object initializer.
 * No property depends on another or on shared state, so they can be read in any order.
 */
using QuateRel.UI;
using static QuateRel.UI.FontIcon;

namespace QuateRel
{
    public static partial class Fa
    {
        public static partial class Brands
        {
            public static FontIcon Vaadin => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF408" };

            public static FontIcon Viacoin => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF237" };

            public static FontIcon Viadeo => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF2A9" };

            public static FontIcon Viber => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF409" };

            public static FontIcon Vimeo => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF40A" };

            public static FontIcon VimeoV => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF27D" };

            public static FontIcon Vine => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF1CA" };

            public static FontIcon Vk => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF189" };

            public static FontIcon Vnv => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF40B" };

            public static FontIcon Vuejs => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF41F" };

            public static FontIcon WatchmanMonitoring => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uE087" };

            public static FontIcon Waze => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF83F" };

            public static FontIcon Weebly => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF5CC" };

            public static FontIcon Weibo => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF18A" };

            public static FontIcon Weixin => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF1D7" };

            public static FontIcon Whatsapp => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF232" };

            public static FontIcon Whmcs => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF40D" };

            public static FontIcon WikipediaW => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF266" };

            public static FontIcon Windows => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF17A" };

            public static FontIcon Wirsindhandwerk => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uE2D0" };

            public static FontIcon Wix => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF5CF" };

            public static FontIcon WizardsOfTheCoast => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF730" };

            public static FontIcon Wodu => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uE088" };

            public static FontIcon WolfPackBattalion => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF514" };

            public static FontIcon Wordpress => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF19A" };

            public static FontIcon WordpressSimple => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF411" };

            public static FontIcon Wpbeginner => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF297" };

            public static FontIcon Wpexplorer => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF2DE" };

            public static FontIcon Wpforms => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF298" };

            public static FontIcon Wpressr => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF3E4" };

            public static FontIcon Xbox => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF412" };

            public static FontIcon Xing => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF168" };

            public static FontIcon Yahoo => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF19E" };

            public static FontIcon Yammer => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF840" };

            public static FontIcon Yandex => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF413" };

            public static FontIcon YandexInternational => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF414" };

            public static FontIcon Yarn => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF7E3" };

            /// <summary>
            /// The properties are sorted alphabetically by name, ignoring case, which is why
            /// YCombinator comes after Yarn. Keeping this order makes a name easy to find and a
            /// duplicate easy to spot when adding an icon.
            /// </summary>
            public static FontIcon YCombinator => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF23B" };

            public static FontIcon Yelp => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF1E9" };

            public static FontIcon Yoast => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF2B1" };

            public static FontIcon Youtube => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF167" };

            /// <summary>
            /// Any property added to this list needs the same Font value, because the symbol string
            /// has meaning only within the font it is paired with.
            /// </summary>
            public static FontIcon Zhihu => new FontIcon { Font = FontIconFont.FontAwesome6Brands, Symbol = "\uF63F" };
        }
    }
}
