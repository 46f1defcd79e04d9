/*
 * Supplies solid-style glyphs as static properties of Fa.Solid. Each getter builds a fresh
 * UI.FontIcon with Font set to FontAwesome6Solid and Symbol set to a one-character escape. Nothing
 * is cached or shared between reads, so every caller owns the instance it receives. As with
 * Fa.Brands, the partial class merges all of its declarations, names must be unique across them,
 * and members run in case-insensitive alphabetical order.
 */
namespace QuateRel
{
    public static partial class Fa
    {
        public static partial class Solid
        {
            /// <summary>
            /// Font decides which glyph table Symbol is looked up in. The same escape under
            /// FontAwesome6Brands gives no assurance of drawing this glyph.
            /// </summary>
            public static UI.FontIcon Volcano => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uf770"
            };

            public static UI.FontIcon Volleyball => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uf45f"
            };

            /// <summary>
            /// VolumeHigh, VolumeLow, VolumeOff and VolumeXmark each carry their own Symbol. They
            /// are separate glyphs chosen by name, not one glyph with a level setting.
            /// </summary>
            public static UI.FontIcon VolumeHigh => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uf028"
            };

            public static UI.FontIcon VolumeLow => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uf027"
            };

            public static UI.FontIcon VolumeOff => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uf026"
            };

            public static UI.FontIcon VolumeXmark => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uf6a9"
            };

            public static UI.FontIcon VrCardboard => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uf729"
            };

            /// <summary>
            /// Unlike the escapes around it, W's Symbol lies in the Basic Latin block rather than
            /// the Private Use Area, so the font must map that ordinary character code to its
            /// glyph. X, Y and Z below do the same.
            /// </summary>
            public static UI.FontIcon W => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\u0057"
            };

            public static UI.FontIcon WalkieTalkie => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uf8ef"
            };

            public static UI.FontIcon Wallet => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uf555"
            };

            /// <summary>
            /// WandMagic, WandMagicSparkles and WandSparkles are three members with three different
            /// codes, ordered by name only.
            /// </summary>
            public static UI.FontIcon WandMagic => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uf0d0"
            };

            public static UI.FontIcon WandMagicSparkles => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\ue2ca"
            };

            public static UI.FontIcon WandSparkles => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uf72b"
            };

            public static UI.FontIcon Warehouse => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uf494"
            };

            public static UI.FontIcon Water => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uf773"
            };

            public static UI.FontIcon WaterLadder => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uf5c5"
            };

            public static UI.FontIcon WaveSquare => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uf83e"
            };

            public static UI.FontIcon WeightHanging => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uf5cd"
            };

            public static UI.FontIcon WeightScale => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uf496"
            };

            public static UI.FontIcon WheatAwn => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\ue2cd"
            };

            /// <summary>
            /// A long compound name still yields one glyph: Symbol holds a single escape, not a
            /// combination of WheatAwn's code with another.
            /// </summary>
            public static UI.FontIcon WheatAwnCircleExclamation => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\ue598"
            };

            public static UI.FontIcon Wheelchair => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uf193"
            };

            public static UI.FontIcon WheelchairMove => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\ue2ce"
            };

            public static UI.FontIcon WhiskeyGlass => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uf7a0"
            };

            public static UI.FontIcon Wifi => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uf1eb"
            };

            public static UI.FontIcon Wind => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uf72e"
            };

            /// <summary>
            /// WindowMaximize, WindowMinimize and WindowRestore have distinct Symbol codes, so
            /// toggling between states means swapping the whole FontIcon or its Symbol.
            /// </summary>
            public static UI.FontIcon WindowMaximize => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uf2d0"
            };

            public static UI.FontIcon WindowMinimize => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uf2d1"
            };

            public static UI.FontIcon WindowRestore => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uf2d2"
            };

            public static UI.FontIcon WineBottle => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uf72f"
            };

            public static UI.FontIcon WineGlass => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uf4e3"
            };

            public static UI.FontIcon WineGlassEmpty => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uf5ce"
            };

            public static UI.FontIcon WonSign => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uf159"
            };

            public static UI.FontIcon Worm => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\ue599"
            };

            public static UI.FontIcon Wrench => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uf0ad"
            };

            /// <summary>
            /// X and Xmark are different members with different Symbols, so a caller must name the
            /// one it wants exactly.
            /// </summary>
            public static UI.FontIcon X => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\u0058"
            };

            public static UI.FontIcon Xmark => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uf00d"
            };

            public static UI.FontIcon XmarksLines => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\ue59a"
            };

            /// <summary>
            /// XRay sorts after XmarksLines because the ordering ignores case ("xm" before "xr").
            /// </summary>
            public static UI.FontIcon XRay => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uf497"
            };

            public static UI.FontIcon Y => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\u0059"
            };

            public static UI.FontIcon YenSign => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uf157"
            };

            public static UI.FontIcon YinYang => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\uf6ad"
            };

            /// <summary>
            /// Z closes Solid in this declaration. Like W, X and Y, its Symbol is in the Basic
            /// Latin block, so Symbol.Length is 1 here as well.
            /// </summary>
            public static UI.FontIcon Z => new UI.FontIcon
            {
                Font = UI.FontIcon.FontIconFont.FontAwesome6Solid,
                Symbol = "\u005a"
            };
        }
    }
}
