/*
 * A value type naming a glyph as a font choice plus a symbol string. Factory methods pair a symbol
 * with one font value, GetFont maps that value to a loaded Font resource, and SetTo writes both
 * onto a UI Text. Equality and hashing use font and symbol together, so two icons are equal only
 * when both match.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI
{
    public struct FontIcon
    {
        public FontIconFont Font { get; set; }
        public string Symbol { get; set; }

        /// <summary>
        /// Stored as a byte. The factory methods and GetFont each cover all seven values.
        /// </summary>
        public enum FontIconFont : byte
        {
            Ketizoloto,
            
            FontAwesome5Regular,
            FontAwesome5Solid,
            FontAwesome5Brands,
            
            FontAwesome6Regular,
            FontAwesome6Solid,
            FontAwesome6Brands
        }

        /// <summary>
        /// The factories differ only in the enum value they set. The Fa6 methods select the
        /// FontAwesome6 values, while FaBrands, FaRegular and FaSolid select the FontAwesome5
        /// values.
        /// </summary>
        public static FontIcon Fa6Brands(string symbol) => new FontIcon
        {
            Font = FontIconFont.FontAwesome6Brands,
            Symbol = symbol
        };

        public static FontIcon Fa6Regular(string symbol) => new FontIcon
        {
            Font = FontIconFont.FontAwesome6Regular,
            Symbol = symbol
        };

        public static FontIcon Fa6Solid(string symbol) => new FontIcon
        {
            Font = FontIconFont.FontAwesome6Solid,
            Symbol = symbol
        };

        public static FontIcon FaBrands(string symbol) => new FontIcon
        {
            Font = FontIconFont.FontAwesome5Brands,
            Symbol = symbol
        };
        
        public static FontIcon FaRegular(string symbol) => new FontIcon
        {
            Font = FontIconFont.FontAwesome5Regular,
            Symbol = symbol
        };
        
        public static FontIcon FaSolid(string symbol) => new FontIcon
        {
            Font = FontIconFont.FontAwesome5Solid,
            Symbol = symbol
        };

        /// <summary>
        /// Any value outside the seven members, such as a cast byte, throws ArgumentException.
        /// </summary>
        public static Font GetFont(FontIconFont font)
        {
            switch (font)
            {
                case FontIconFont.Ketizoloto:
                    return R.Fonts.Ketizoloto;
                case FontIconFont.FontAwesome5Regular:
                    return R.Fonts.FontAwesome5FreeRegular400;
                case FontIconFont.FontAwesome5Solid:
                    return R.Fonts.FontAwesome5FreeSolid900;
                case FontIconFont.FontAwesome5Brands:
                    return R.Fonts.FontAwesome5BrandsRegular400;
                case FontIconFont.FontAwesome6Regular:
                    return R.Fonts.FontAwesome6FreeRegular400;
                case FontIconFont.FontAwesome6Solid:
                    return R.Fonts.FontAwesome6FreeSolid900;
                case FontIconFont.FontAwesome6Brands:
                    return R.Fonts.FontAwesome6BrandsRegular400;
                default:
                    throw new ArgumentException();
            }
        }

        public static FontIcon Ketizoloto(string symbol) => new FontIcon
        {
            Font = FontIconFont.Ketizoloto,
            Symbol = symbol
        };

        public static bool operator !=(FontIcon a, FontIcon b) => !a.Equals(b);

        public static bool operator ==(FontIcon a, FontIcon b) => a.Equals(b);

        /// <summary>
        /// Symbols are compared by string value. The hash combines the same two fields, which keeps
        /// it consistent with Equals when icons are used as dictionary or set keys.
        /// </summary>
        public override bool Equals(object obj) => obj is FontIcon icon && Font == icon.Font && Symbol == icon.Symbol;

        public override int GetHashCode() => HashCode.Combine(Font, Symbol);

        /// <summary>
        /// Replaces both the font and the text of the target, while its colour, size and other
        /// settings stay as they are.
        /// </summary>
        public void SetTo(Text target)
        {
            target.font = GetFont(Font);
            target.text = Symbol;
        }
    }
}
