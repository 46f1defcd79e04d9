/*
 * Exposes brand glyphs as static properties of Fa.Brands. Each property returns a UI.FontIcon
 * whose Font is FontAwesome6Brands and whose Symbol is a one-character string holding that glyph's
 * code. Every getter is expression-bodied, so each read builds a new FontIcon instead of returning
 * a cached one. Fa and Brands are static partial classes, so the compiler merges every declaration
 * of them in QuateRel into one type, and property names must stay unique across all of those
 * declarations. Members are kept in case-insensitive alphabetical order of their names.
 */
namespace QuateRel
{
    public static partial class Fa
    {
        public static partial class Brands
        {
            /// <summary>
            /// The =&gt; form makes this a get-only property that runs its body on every access.
            /// Two reads give two distinct objects, so comparing icons by reference fails. A caller
            /// that changes Font or Symbol on its instance affects no other caller.
            /// </summary>
            public static UI.FontIcon Icon42Group => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\ue080"
            };

            /// <summary>
            /// Read Symbol together with Font: the same code rendered under another FontIconFont
            /// value may show a different glyph or none. Change the two only as a pair.
            /// </summary>
            public static UI.FontIcon Icon500px => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf26e"
            };

            /// <summary>
            /// The object initializer runs the FontIcon constructor first and only then assigns
            /// Font and Symbol. Any value the constructor gives those two properties is therefore
            /// overwritten here.
            /// </summary>
            public static UI.FontIcon AccessibleIcon => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf368"
            };

            public static UI.FontIcon Accusoft => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf369"
            };

            public static UI.FontIcon Adn => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf170"
            };

            public static UI.FontIcon Adversal => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf36a"
            };

            public static UI.FontIcon Affiliatetheme => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf36b"
            };

            public static UI.FontIcon Airbnb => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf834"
            };

            public static UI.FontIcon Algolia => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf36c"
            };

            public static UI.FontIcon Alipay => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf642"
            };

            public static UI.FontIcon Amazon => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf270"
            };

            /// <summary>
            /// AmazonPay and CcAmazonPay further down carry different Symbol codes. They are
            /// separate glyphs, not aliases, so callers choose one by property name.
            /// </summary>
            public static UI.FontIcon AmazonPay => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf42c"
            };

            public static UI.FontIcon Amilia => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf36d"
            };

            public static UI.FontIcon Android => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf17b"
            };

            public static UI.FontIcon Angellist => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf209"
            };

            public static UI.FontIcon Angrycreative => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf36e"
            };

            public static UI.FontIcon Angular => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf420"
            };

            public static UI.FontIcon Apper => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf371"
            };

            public static UI.FontIcon Apple => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf179"
            };

            /// <summary>
            /// ApplePay and CcApplePay also differ in Symbol. Matching on the brand part of the
            /// name alone would pick the wrong glyph.
            /// </summary>
            public static UI.FontIcon ApplePay => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf415"
            };

            /// <summary>
            /// AppStore comes after ApplePay because the ordering ignores case. A new member goes
            /// at its case-insensitive position, which keeps lookups by eye predictable.
            /// </summary>
            public static UI.FontIcon AppStore => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf36f"
            };

            public static UI.FontIcon AppStoreIos => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf370"
            };

            public static UI.FontIcon Artstation => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf77a"
            };

            public static UI.FontIcon Asymmetrik => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf372"
            };

            public static UI.FontIcon Atlassian => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf77b"
            };

            public static UI.FontIcon Audible => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf373"
            };

            public static UI.FontIcon Autoprefixer => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf41c"
            };

            public static UI.FontIcon Avianex => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf374"
            };

            public static UI.FontIcon Aviato => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf421"
            };

            public static UI.FontIcon Aws => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf375"
            };

            public static UI.FontIcon Bandcamp => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf2d5"
            };

            public static UI.FontIcon BattleNet => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf835"
            };

            public static UI.FontIcon Behance => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf1b4"
            };

            /// <summary>
            /// Most escapes in this block start with f, while a few, such as this one, start with
            /// e. Both ranges lie in the Unicode Private Use Area, U+E000 to U+F8FF, so each is a
            /// single UTF-16 code unit and Symbol.Length is 1 either way.
            /// </summary>
            public static UI.FontIcon Bilibili => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\ue3d9"
            };

            public static UI.FontIcon Bimobject => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf378"
            };

            public static UI.FontIcon Bitbucket => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf171"
            };

            /// <summary>
            /// Bitcoin and Btc have different Symbol codes, so they are two distinct glyphs even
            /// though both names refer to the same subject.
            /// </summary>
            public static UI.FontIcon Bitcoin => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf379"
            };

            public static UI.FontIcon Bity => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf37a"
            };

            public static UI.FontIcon Blackberry => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf37b"
            };

            /// <summary>
            /// BlackTie sorts after Blackberry because the comparison ignores case ("blackb" before
            /// "blackt"). The same rule decides where a new name goes.
            /// </summary>
            public static UI.FontIcon BlackTie => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf27e"
            };

            public static UI.FontIcon Blogger => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf37c"
            };

            /// <summary>
            /// BloggerB differs from Blogger only by its Symbol. The trailing letter in the name is
            /// the only thing that tells the two apart at a call site.
            /// </summary>
            public static UI.FontIcon BloggerB => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf37d"
            };

            public static UI.FontIcon Bluetooth => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf293"
            };

            /// <summary>
            /// BluetoothB and Bluetooth form another pair that differs only in Symbol. Each read
            /// still creates its own FontIcon.
            /// </summary>
            public static UI.FontIcon BluetoothB => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf294"
            };

            public static UI.FontIcon Bootstrap => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf836"
            };

            public static UI.FontIcon Bots => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\ue340"
            };

            public static UI.FontIcon Btc => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf15a"
            };

            public static UI.FontIcon Buffer => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf837"
            };

            public static UI.FontIcon Buromobelexperte => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf37f"
            };

            public static UI.FontIcon BuyNLarge => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf8a6"
            };

            public static UI.FontIcon Buysellads => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf20d"
            };

            public static UI.FontIcon CanadianMapleLeaf => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf785"
            };

            public static UI.FontIcon CcAmazonPay => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf42d"
            };

            /// <summary>
            /// The Cc-prefixed members from CcAmazonPay to CcVisa sort together because of their
            /// shared prefix. Each has its own Symbol.
            /// </summary>
            public static UI.FontIcon CcAmex => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf1f3"
            };

            public static UI.FontIcon CcApplePay => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf416"
            };

            public static UI.FontIcon CcDinersClub => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf24c"
            };

            public static UI.FontIcon CcDiscover => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf1f2"
            };

            public static UI.FontIcon CcJcb => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf24b"
            };

            public static UI.FontIcon CcMastercard => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf1f1"
            };

            public static UI.FontIcon CcPaypal => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf1f4"
            };

            public static UI.FontIcon CcStripe => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf1f5"
            };

            public static UI.FontIcon CcVisa => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf1f0"
            };

            public static UI.FontIcon Centercode => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf380"
            };

            public static UI.FontIcon Centos => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf789"
            };

            public static UI.FontIcon Chrome => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf268"
            };

            public static UI.FontIcon Chromecast => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf838"
            };

            /// <summary>
            /// Cloudflare's escape is in the e range, while Cloudscale, Cloudsmith and Cloudversify
            /// use the f range. Sort position and code value are unrelated, so no code can be
            /// inferred from a neighbour.
            /// </summary>
            public static UI.FontIcon Cloudflare => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\ue07d"
            };

            public static UI.FontIcon Cloudscale => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf383"
            };

            public static UI.FontIcon Cloudsmith => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf384"
            };

            public static UI.FontIcon Cloudversify => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf385"
            };

            public static UI.FontIcon Cmplid => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\ue360"
            };

            public static UI.FontIcon Codepen => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf1cb"
            };

            public static UI.FontIcon Codiepie => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf284"
            };

            /// <summary>
            /// Confluence is the last member in this declaration of Brands. Names that sort after
            /// it belong in another declaration of the same partial class, and the compiler rejects
            /// a duplicate name there.
            /// </summary>
            public static UI.FontIcon Confluence => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Brands,
                Symbol = "\uf78d"
            };
        }
    }
}
