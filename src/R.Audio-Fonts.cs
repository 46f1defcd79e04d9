/*
 * Exposes game assets (sound clips, color variables, curves and fonts) as static properties in
 * nested static classes under R, so callers write R.Curves.Roads.Straight instead of a path
 * string. Each getter passes its own private backing field by reference, along with a fixed path,
 * to RHelper.Load and returns what that call yields. Passing by ref lets the helper both read and
 * assign the field, so the fields are the only state this code keeps, and no two getters share
 * one. The class nesting follows the path segments, so Audio.Raw.Window reads from
 * "Audio/Raw/window/...".
 */
using QuateRel.Utils;
using UnityEngine;

namespace QuateRel
{
  public static partial class R
  {
    public static partial class Audio
    {
      public static partial class Raw
      {
        public static partial class Pops
        {
          /// <summary>
          /// The folder in the path is lowercase "pops" while the class is Pops. The path, not the
          /// class name, decides what is loaded, and a wrong string still compiles. Whether a
          /// getter loads again on each access, and what it returns when nothing sits at the path,
          /// both depend on RHelper.Load, not on this code.
          /// </summary>
          public static AudioClip Pop10 { get { return RHelper.Load(ref _Pop10, "Audio/Raw/pops/pop10"); } }

          /// <summary>
          /// The properties are ordered as strings, not as numbers, so Pop10 and Pop11 come before
          /// Pop2. A new Pop12 would go after Pop11 under the same order. The order has no effect
          /// on behavior, since each property stands alone.
          /// </summary>
          public static AudioClip Pop11 { get { return RHelper.Load(ref _Pop11, "Audio/Raw/pops/pop11"); } }

          /// <summary>
          /// Each number in a property name matches the number in its file name, for example Pop2
          /// reads "pops/pop2". Keep that pairing when adding or renaming a clip, because nothing
          /// links the two except this string.
          /// </summary>
          public static AudioClip Pop2 { get { return RHelper.Load(ref _Pop2, "Audio/Raw/pops/pop2"); } }

          public static AudioClip Pop3 { get { return RHelper.Load(ref _Pop3, "Audio/Raw/pops/pop3"); } }

          public static AudioClip Pop4 { get { return RHelper.Load(ref _Pop4, "Audio/Raw/pops/pop4"); } }

          public static AudioClip Pop5 { get { return RHelper.Load(ref _Pop5, "Audio/Raw/pops/pop5"); } }

          public static AudioClip Pop6 { get { return RHelper.Load(ref _Pop6, "Audio/Raw/pops/pop6"); } }

          public static AudioClip Pop7 { get { return RHelper.Load(ref _Pop7, "Audio/Raw/pops/pop7"); } }

          public static AudioClip Pop8 { get { return RHelper.Load(ref _Pop8, "Audio/Raw/pops/pop8"); } }

          /// <summary>
          /// The last of the numbered clips follows the same pattern as the others. A caller that
          /// wants one of these clips at random has to list the properties itself, because this
          /// class offers no collection or index over them.
          /// </summary>
          public static AudioClip Pop9 { get { return RHelper.Load(ref _Pop9, "Audio/Raw/pops/pop9"); } }
        }

        public static partial class SoftClicks
        {
          /// <summary>
          /// The field starts as null, the C# default for a reference, until RHelper.Load assigns
          /// it through the ref parameter. No other member in this code writes it, so reading
          /// R.Audio.Raw.SoftClicks.Sclick1 is the way to get it filled.
          /// </summary>
          private static AudioClip _Sclick1;
          /// <summary>
          /// The folder name in this path contains a space ("soft clicks"), which the class name
          /// SoftClicks leaves out. The space must stay in the string, or the path will no longer
          /// name the same folder.
          /// </summary>
          public static AudioClip Sclick1 { get { return RHelper.Load(ref _Sclick1, "Audio/Raw/soft clicks/sclick1"); } }

          private static AudioClip _Sclick2;
          /// <summary>
          /// The second clip in this folder follows the same field-plus-getter pairing. A property
          /// that points at the wrong backing field would still compile and would share a cached
          /// value with another path, so check each ref argument against its own property.
          /// </summary>
          public static AudioClip Sclick2 { get { return RHelper.Load(ref _Sclick2, "Audio/Raw/soft clicks/sclick2"); } }
        }

        public static partial class Window
        {
          /// <summary>
          /// The file name uses an underscore (close_window), while the property uses PascalCase
          /// (CloseWindow). The conversion happens only in the identifier, so the string must keep
          /// the underscore to match the file on disk.
          /// </summary>
          private static AudioClip _CloseWindow;
          public static AudioClip CloseWindow { get { return RHelper.Load(ref _CloseWindow, "Audio/Raw/window/close_window"); } }

          private static AudioClip _OpenWindow;
          /// <summary>
          /// Opening and closing sounds are separate fields and separate paths, so loading one does
          /// not load the other. Each is fetched on its own first access.
          /// </summary>
          public static AudioClip OpenWindow { get { return RHelper.Load(ref _OpenWindow, "Audio/Raw/window/open_window"); } }
        }
      }
    }

    public static partial class Colors
    {
      /// <summary>
      /// The Colors entries return ColorVariable, not AudioClip. Because every getter hands its own
      /// typed field to RHelper.Load, the field's declared type is the type the getter returns. A
      /// field and property whose types differ would not compile, since a ref argument must match
      /// the parameter type exactly.
      /// </summary>
      private static ColorVariable _AlmostTransparent;
      /// <summary>
      /// The path here has no subfolder beyond "Colors", unlike the nested Blocks class below,
      /// whose paths add a "Blocks" segment.
      /// </summary>
      public static ColorVariable AlmostTransparent { get { return RHelper.Load(ref _AlmostTransparent, "Colors/AlmostTransparent"); } }

      private static ColorVariable _BrushToolDecrease;
      /// <summary>
      /// BrushToolDecrease and BrushToolIncrease are two separate assets at two paths. Changing one
      /// asset leaves the other as it is.
      /// </summary>
      public static ColorVariable BrushToolDecrease { get { return RHelper.Load(ref _BrushToolDecrease, "Colors/BrushToolDecrease"); } }

      private static ColorVariable _BrushToolIncrease;
      public static ColorVariable BrushToolIncrease { get { return RHelper.Load(ref _BrushToolIncrease, "Colors/BrushToolIncrease"); } }

      private static ColorVariable _CityBorder;
      public static ColorVariable CityBorder { get { return RHelper.Load(ref _CityBorder, "Colors/CityBorder"); } }

      private static ColorVariable _CityLabel;
      public static ColorVariable CityLabel { get { return RHelper.Load(ref _CityLabel, "Colors/CityLabel"); } }

      private static ColorVariable _FlattenToolDown;
      /// <summary>
      /// The three FlattenTool colors (Down, Neutral, Up) load from three paths, one per state.
      /// Code that picks among them has to choose the property itself, because this class only maps
      /// each name to one asset.
      /// </summary>
      public static ColorVariable FlattenToolDown { get { return RHelper.Load(ref _FlattenToolDown, "Colors/FlattenToolDown"); } }

      private static ColorVariable _FlattenToolNeutral;
      public static ColorVariable FlattenToolNeutral { get { return RHelper.Load(ref _FlattenToolNeutral, "Colors/FlattenToolNeutral"); } }

      private static ColorVariable _FlattenToolUp;
      public static ColorVariable FlattenToolUp { get { return RHelper.Load(ref _FlattenToolUp, "Colors/FlattenToolUp"); } }

      private static ColorVariable _QuiteTransparent;
      public static ColorVariable QuiteTransparent { get { return RHelper.Load(ref _QuiteTransparent, "Colors/QuiteTransparent"); } }

      private static ColorVariable _White;
      /// <summary>
      /// Accessors appear in alphabetical order within a class. A new color is easiest to find if
      /// it keeps that order, though the order has no effect at run time.
      /// </summary>
      public static ColorVariable White { get { return RHelper.Load(ref _White, "Colors/White"); } }

      public static partial class Blocks
      {
        /// <summary>
        /// This one field holds a ColorBlockVariable rather than a ColorVariable. Its class sits
        /// inside Colors, so its path gains the extra "Blocks" segment:
        /// Colors.Blocks.MainMenuColors reads "Colors/Blocks/MainMenuColors".
        /// </summary>
        private static ColorBlockVariable _MainMenuColors;
        public static ColorBlockVariable MainMenuColors { get { return RHelper.Load(ref _MainMenuColors, "Colors/Blocks/MainMenuColors"); } }
      }
    }

    public static partial class Curves
    {
      public static partial class Conveyors
      {
        /// <summary>
        /// The name _Straight is reused in Pipes, Rails and Roads. Each is a separate static field
        /// of its own nested class, so loading Conveyors.Straight does not fill Pipes.Straight,
        /// even though both are Curve values.
        /// </summary>
        private static Curve _Straight;
        public static Curve Straight { get { return RHelper.Load(ref _Straight, "Curves/Conveyors/Straight"); } }

        private static Curve _StraightCap;
        public static Curve StraightCap { get { return RHelper.Load(ref _StraightCap, "Curves/Conveyors/StraightCap"); } }

        private static Curve _StraightExtraShort;
        public static Curve StraightExtraShort { get { return RHelper.Load(ref _StraightExtraShort, "Curves/Conveyors/StraightExtraShort"); } }

        private static Curve _StraightShort;
        public static Curve StraightShort { get { return RHelper.Load(ref _StraightShort, "Curves/Conveyors/StraightShort"); } }

        private static Curve _StraightSlope;
        public static Curve StraightSlope { get { return RHelper.Load(ref _StraightSlope, "Curves/Conveyors/StraightSlope"); } }

        /// <summary>
        /// The numbered junctions (TJunction1 to TJunction3) are distinct assets, not copies of one
        /// asset with a different setting. The number in the property must match the number in the
        /// path for each one.
        /// </summary>
        private static Curve _TJunction1;
        public static Curve TJunction1 { get { return RHelper.Load(ref _TJunction1, "Curves/Conveyors/TJunction1"); } }

        private static Curve _TJunction2;
        public static Curve TJunction2 { get { return RHelper.Load(ref _TJunction2, "Curves/Conveyors/TJunction2"); } }

        private static Curve _TJunction3;
        public static Curve TJunction3 { get { return RHelper.Load(ref _TJunction3, "Curves/Conveyors/TJunction3"); } }

        private static Curve _TurnRight;
        public static Curve TurnRight { get { return RHelper.Load(ref _TurnRight, "Curves/Conveyors/TurnRight"); } }

        /// <summary>
        /// XJunction1 to XJunction4 follow the same numbering pattern as the T junctions above.
        /// Only the digit separates them, so a one-character slip in the path string points a
        /// property at a different curve and still compiles.
        /// </summary>
        private static Curve _XJunction1;
        public static Curve XJunction1 { get { return RHelper.Load(ref _XJunction1, "Curves/Conveyors/XJunction1"); } }

        private static Curve _XJunction2;
        public static Curve XJunction2 { get { return RHelper.Load(ref _XJunction2, "Curves/Conveyors/XJunction2"); } }

        private static Curve _XJunction3;
        public static Curve XJunction3 { get { return RHelper.Load(ref _XJunction3, "Curves/Conveyors/XJunction3"); } }

        private static Curve _XJunction4;
        public static Curve XJunction4 { get { return RHelper.Load(ref _XJunction4, "Curves/Conveyors/XJunction4"); } }
      }

      public static partial class Pipes
      {
        /// <summary>
        /// The Pipes getters mirror many Conveyors names but read from "Curves/Pipes/...". A
        /// Conveyors property copied into Pipes has to have its folder segment changed as well as
        /// its field.
        /// </summary>
        private static Curve _Straight;
        public static Curve Straight { get { return RHelper.Load(ref _Straight, "Curves/Pipes/Straight"); } }

        private static Curve _StraightSlope;
        public static Curve StraightSlope { get { return RHelper.Load(ref _StraightSlope, "Curves/Pipes/StraightSlope"); } }

        /// <summary>
        /// StraightSlopeIn and StraightSlopeOut sit next to StraightSlope as three separate paths.
        /// A caller choosing among them must pick the matching property, since nothing here picks
        /// one based on slope.
        /// </summary>
        private static Curve _StraightSlopeIn;
        public static Curve StraightSlopeIn { get { return RHelper.Load(ref _StraightSlopeIn, "Curves/Pipes/StraightSlopeIn"); } }

        private static Curve _StraightSlopeOut;
        public static Curve StraightSlopeOut { get { return RHelper.Load(ref _StraightSlopeOut, "Curves/Pipes/StraightSlopeOut"); } }

        private static Curve _TJunction1;
        public static Curve TJunction1 { get { return RHelper.Load(ref _TJunction1, "Curves/Pipes/TJunction1"); } }

        private static Curve _TJunction2;
        public static Curve TJunction2 { get { return RHelper.Load(ref _TJunction2, "Curves/Pipes/TJunction2"); } }

        private static Curve _TJunction3;
        public static Curve TJunction3 { get { return RHelper.Load(ref _TJunction3, "Curves/Pipes/TJunction3"); } }

        private static Curve _TurnRight;
        public static Curve TurnRight { get { return RHelper.Load(ref _TurnRight, "Curves/Pipes/TurnRight"); } }

        private static Curve _XJunction1;
        public static Curve XJunction1 { get { return RHelper.Load(ref _XJunction1, "Curves/Pipes/XJunction1"); } }

        private static Curve _XJunction2;
        public static Curve XJunction2 { get { return RHelper.Load(ref _XJunction2, "Curves/Pipes/XJunction2"); } }

        private static Curve _XJunction3;
        public static Curve XJunction3 { get { return RHelper.Load(ref _XJunction3, "Curves/Pipes/XJunction3"); } }

        private static Curve _XJunction4;
        public static Curve XJunction4 { get { return RHelper.Load(ref _XJunction4, "Curves/Pipes/XJunction4"); } }
      }

      public static partial class Rails
      {
        /// <summary>
        /// The Rails class adds Diagonal curves beside the Straight ones, each with its own Cap,
        /// Slope, SlopeIn, SlopeInOut and SlopeOut forms. So the same suffix set repeats twice,
        /// once under Diagonal and once under Straight.
        /// </summary>
        private static Curve _Diagonal;
        public static Curve Diagonal { get { return RHelper.Load(ref _Diagonal, "Curves/Rails/Diagonal"); } }

        private static Curve _DiagonalCap;
        public static Curve DiagonalCap { get { return RHelper.Load(ref _DiagonalCap, "Curves/Rails/DiagonalCap"); } }

        private static Curve _DiagonalSlope;
        public static Curve DiagonalSlope { get { return RHelper.Load(ref _DiagonalSlope, "Curves/Rails/DiagonalSlope"); } }

        private static Curve _DiagonalSlopeIn;
        public static Curve DiagonalSlopeIn { get { return RHelper.Load(ref _DiagonalSlopeIn, "Curves/Rails/DiagonalSlopeIn"); } }

        private static Curve _DiagonalSlopeInOut;
        public static Curve DiagonalSlopeInOut { get { return RHelper.Load(ref _DiagonalSlopeInOut, "Curves/Rails/DiagonalSlopeInOut"); } }

        private static Curve _DiagonalSlopeOut;
        public static Curve DiagonalSlopeOut { get { return RHelper.Load(ref _DiagonalSlopeOut, "Curves/Rails/DiagonalSlopeOut"); } }

        private static Curve _Straight;
        public static Curve Straight { get { return RHelper.Load(ref _Straight, "Curves/Rails/Straight"); } }

        private static Curve _StraightCap;
        public static Curve StraightCap { get { return RHelper.Load(ref _StraightCap, "Curves/Rails/StraightCap"); } }

        private static Curve _StraightSlope;
        public static Curve StraightSlope { get { return RHelper.Load(ref _StraightSlope, "Curves/Rails/StraightSlope"); } }

        private static Curve _StraightSlopeIn;
        public static Curve StraightSlopeIn { get { return RHelper.Load(ref _StraightSlopeIn, "Curves/Rails/StraightSlopeIn"); } }

        private static Curve _StraightSlopeInOut;
        public static Curve StraightSlopeInOut { get { return RHelper.Load(ref _StraightSlopeInOut, "Curves/Rails/StraightSlopeInOut"); } }

        private static Curve _StraightSlopeOut;
        public static Curve StraightSlopeOut { get { return RHelper.Load(ref _StraightSlopeOut, "Curves/Rails/StraightSlopeOut"); } }

        /// <summary>
        /// Rails declares both TurnLeft and TurnRight as separate assets, while the other curve
        /// groups in this listing declare only TurnRight forms.
        /// </summary>
        private static Curve _TurnLeft;
        public static Curve TurnLeft { get { return RHelper.Load(ref _TurnLeft, "Curves/Rails/TurnLeft"); } }

        private static Curve _TurnRight;
        public static Curve TurnRight { get { return RHelper.Load(ref _TurnRight, "Curves/Rails/TurnRight"); } }
      }

      public static partial class Roads
      {
        /// <summary>
        /// Roads adds numeric suffixes (Cap1, Straight1, Straight2 and so on) to names that
        /// otherwise match the other groups. Straight and Straight1 are two distinct paths and
        /// fields, so the plain name is not a shorthand for the first numbered one.
        /// </summary>
        private static Curve _Cap1;
        public static Curve Cap1 { get { return RHelper.Load(ref _Cap1, "Curves/Roads/Cap1"); } }

        private static Curve _Straight;
        public static Curve Straight { get { return RHelper.Load(ref _Straight, "Curves/Roads/Straight"); } }

        private static Curve _Straight1;
        public static Curve Straight1 { get { return RHelper.Load(ref _Straight1, "Curves/Roads/Straight1"); } }

        private static Curve _Straight2;
        public static Curve Straight2 { get { return RHelper.Load(ref _Straight2, "Curves/Roads/Straight2"); } }

        private static Curve _StraightSlope;
        public static Curve StraightSlope { get { return RHelper.Load(ref _StraightSlope, "Curves/Roads/StraightSlope"); } }

        private static Curve _StraightSlope1;
        public static Curve StraightSlope1 { get { return RHelper.Load(ref _StraightSlope1, "Curves/Roads/StraightSlope1"); } }

        private static Curve _StraightSlope2;
        public static Curve StraightSlope2 { get { return RHelper.Load(ref _StraightSlope2, "Curves/Roads/StraightSlope2"); } }

        private static Curve _StraightSlopeIn;
        public static Curve StraightSlopeIn { get { return RHelper.Load(ref _StraightSlopeIn, "Curves/Roads/StraightSlopeIn"); } }

        private static Curve _StraightSlopeIn1;
        public static Curve StraightSlopeIn1 { get { return RHelper.Load(ref _StraightSlopeIn1, "Curves/Roads/StraightSlopeIn1"); } }

        private static Curve _StraightSlopeIn2;
        public static Curve StraightSlopeIn2 { get { return RHelper.Load(ref _StraightSlopeIn2, "Curves/Roads/StraightSlopeIn2"); } }

        /// <summary>
        /// The SlopeInOut forms come in three variants (no suffix, 1 and 2), the same as the
        /// SlopeIn and SlopeOut forms. The suffix must match between field, property and path for
        /// each of them.
        /// </summary>
        private static Curve _StraightSlopeInOut;
        public static Curve StraightSlopeInOut { get { return RHelper.Load(ref _StraightSlopeInOut, "Curves/Roads/StraightSlopeInOut"); } }

        private static Curve _StraightSlopeInOut1;
        public static Curve StraightSlopeInOut1 { get { return RHelper.Load(ref _StraightSlopeInOut1, "Curves/Roads/StraightSlopeInOut1"); } }

        private static Curve _StraightSlopeInOut2;
        public static Curve StraightSlopeInOut2 { get { return RHelper.Load(ref _StraightSlopeInOut2, "Curves/Roads/StraightSlopeInOut2"); } }

        private static Curve _StraightSlopeOut;
        public static Curve StraightSlopeOut { get { return RHelper.Load(ref _StraightSlopeOut, "Curves/Roads/StraightSlopeOut"); } }

        private static Curve _StraightSlopeOut1;
        public static Curve StraightSlopeOut1 { get { return RHelper.Load(ref _StraightSlopeOut1, "Curves/Roads/StraightSlopeOut1"); } }

        private static Curve _StraightSlopeOut2;
        public static Curve StraightSlopeOut2 { get { return RHelper.Load(ref _StraightSlopeOut2, "Curves/Roads/StraightSlopeOut2"); } }

        private static Curve _TJunction1;
        public static Curve TJunction1 { get { return RHelper.Load(ref _TJunction1, "Curves/Roads/TJunction1"); } }

        private static Curve _TJunction2;
        public static Curve TJunction2 { get { return RHelper.Load(ref _TJunction2, "Curves/Roads/TJunction2"); } }

        private static Curve _TJunction3;
        public static Curve TJunction3 { get { return RHelper.Load(ref _TJunction3, "Curves/Roads/TJunction3"); } }

        private static Curve _TJunction4;
        public static Curve TJunction4 { get { return RHelper.Load(ref _TJunction4, "Curves/Roads/TJunction4"); } }

        private static Curve _TJunction5;
        public static Curve TJunction5 { get { return RHelper.Load(ref _TJunction5, "Curves/Roads/TJunction5"); } }

        private static Curve _TJunction6;
        public static Curve TJunction6 { get { return RHelper.Load(ref _TJunction6, "Curves/Roads/TJunction6"); } }

        private static Curve _TJunction7;
        public static Curve TJunction7 { get { return RHelper.Load(ref _TJunction7, "Curves/Roads/TJunction7"); } }

        /// <summary>
        /// TJunction1 to TJunction9 each have their own field and path. The ninth is the last in
        /// this group.
        /// </summary>
        private static Curve _TJunction8;
        public static Curve TJunction8 { get { return RHelper.Load(ref _TJunction8, "Curves/Roads/TJunction8"); } }

        private static Curve _TJunction9;
        public static Curve TJunction9 { get { return RHelper.Load(ref _TJunction9, "Curves/Roads/TJunction9"); } }

        private static Curve _TurnRight;
        public static Curve TurnRight { get { return RHelper.Load(ref _TurnRight, "Curves/Roads/TurnRight"); } }

        private static Curve _TurnRight1;
        public static Curve TurnRight1 { get { return RHelper.Load(ref _TurnRight1, "Curves/Roads/TurnRight1"); } }

        private static Curve _TurnRight2;
        public static Curve TurnRight2 { get { return RHelper.Load(ref _TurnRight2, "Curves/Roads/TurnRight2"); } }

        /// <summary>
        /// String ordering puts XJunction10 to XJunction16 right after XJunction1 and before
        /// XJunction2. A search for XJunction2 will find it after XJunction16, not after
        /// XJunction1.
        /// </summary>
        private static Curve _XJunction1;
        public static Curve XJunction1 { get { return RHelper.Load(ref _XJunction1, "Curves/Roads/XJunction1"); } }

        private static Curve _XJunction10;
        public static Curve XJunction10 { get { return RHelper.Load(ref _XJunction10, "Curves/Roads/XJunction10"); } }

        private static Curve _XJunction11;
        public static Curve XJunction11 { get { return RHelper.Load(ref _XJunction11, "Curves/Roads/XJunction11"); } }

        private static Curve _XJunction12;
        public static Curve XJunction12 { get { return RHelper.Load(ref _XJunction12, "Curves/Roads/XJunction12"); } }

        private static Curve _XJunction13;
        public static Curve XJunction13 { get { return RHelper.Load(ref _XJunction13, "Curves/Roads/XJunction13"); } }

        private static Curve _XJunction14;
        public static Curve XJunction14 { get { return RHelper.Load(ref _XJunction14, "Curves/Roads/XJunction14"); } }

        private static Curve _XJunction15;
        public static Curve XJunction15 { get { return RHelper.Load(ref _XJunction15, "Curves/Roads/XJunction15"); } }

        private static Curve _XJunction16;
        public static Curve XJunction16 { get { return RHelper.Load(ref _XJunction16, "Curves/Roads/XJunction16"); } }

        private static Curve _XJunction2;
        public static Curve XJunction2 { get { return RHelper.Load(ref _XJunction2, "Curves/Roads/XJunction2"); } }

        private static Curve _XJunction3;
        public static Curve XJunction3 { get { return RHelper.Load(ref _XJunction3, "Curves/Roads/XJunction3"); } }

        private static Curve _XJunction4;
        public static Curve XJunction4 { get { return RHelper.Load(ref _XJunction4, "Curves/Roads/XJunction4"); } }

        private static Curve _XJunction5;
        public static Curve XJunction5 { get { return RHelper.Load(ref _XJunction5, "Curves/Roads/XJunction5"); } }

        private static Curve _XJunction6;
        public static Curve XJunction6 { get { return RHelper.Load(ref _XJunction6, "Curves/Roads/XJunction6"); } }

        private static Curve _XJunction7;
        public static Curve XJunction7 { get { return RHelper.Load(ref _XJunction7, "Curves/Roads/XJunction7"); } }

        private static Curve _XJunction8;
        public static Curve XJunction8 { get { return RHelper.Load(ref _XJunction8, "Curves/Roads/XJunction8"); } }

        private static Curve _XJunction9;
        /// <summary>
        /// XJunction9 comes last because of that string order, even though XJunction16 is the
        /// highest number in the group.
        /// </summary>
        public static Curve XJunction9 { get { return RHelper.Load(ref _XJunction9, "Curves/Roads/XJunction9"); } }
      }
    }

    public static partial class Fonts
    {
      /// <summary>
      /// Fonts mostly return UnityEngine.Font. The path keeps the file's lowercase and hyphens
      /// (fa-regular-400), while the property capitalizes each part and drops the hyphens
      /// (FaRegular400).
      /// </summary>
      private static Font _FaRegular400;
      public static Font FaRegular400 { get { return RHelper.Load(ref _FaRegular400, "Fonts/fa-regular-400"); } }

      /// <summary>
      /// This field is a TMPro.TMP_FontAsset, written with its full namespace because only
      /// QuateRel.Utils and UnityEngine are imported. Its path differs from the Font path two
      /// entries below only by " SDF", so the two properties return different asset types even
      /// though the names are nearly the same.
      /// </summary>
      private static TMPro.TMP_FontAsset _FaSolid900SDF;
      public static TMPro.TMP_FontAsset FaSolid900SDF { get { return RHelper.Load(ref _FaSolid900SDF, "Fonts/fa-solid-900 SDF"); } }

      private static Font _FaSolid900;
      public static Font FaSolid900 { get { return RHelper.Load(ref _FaSolid900, "Fonts/fa-solid-900"); } }

      private static Font _FontAwesome5BrandsRegular400;
      /// <summary>
      /// Paths here contain spaces and hyphens, which the identifiers drop while keeping each word
      /// and digit. The string must still carry every space exactly, because one missing space
      /// points at a different name.
      /// </summary>
      public static Font FontAwesome5BrandsRegular400 { get { return RHelper.Load(ref _FontAwesome5BrandsRegular400, "Fonts/Font Awesome 5 Brands-Regular-400"); } }

      private static Font _FontAwesome5FreeRegular400;
      public static Font FontAwesome5FreeRegular400 { get { return RHelper.Load(ref _FontAwesome5FreeRegular400, "Fonts/Font Awesome 5 Free-Regular-400"); } }

      private static Font _FontAwesome5FreeSolid900;
      public static Font FontAwesome5FreeSolid900 { get { return RHelper.Load(ref _FontAwesome5FreeSolid900, "Fonts/Font Awesome 5 Free-Solid-900"); } }

      private static Font _FontAwesome6BrandsRegular400;
      public static Font FontAwesome6BrandsRegular400 { get { return RHelper.Load(ref _FontAwesome6BrandsRegular400, "Fonts/Font Awesome 6 Brands-Regular-400"); } }

      private static Font _FontAwesome6FreeRegular400;
      public static Font FontAwesome6FreeRegular400 { get { return RHelper.Load(ref _FontAwesome6FreeRegular400, "Fonts/Font Awesome 6 Free-Regular-400"); } }

      private static Font _FontAwesome6FreeSolid900;
      public static Font FontAwesome6FreeSolid900 { get { return RHelper.Load(ref _FontAwesome6FreeSolid900, "Fonts/Font Awesome 6 Free-Solid-900"); } }

      private static Font _FontawesomeWebfont;
      public static Font FontawesomeWebfont { get { return RHelper.Load(ref _FontawesomeWebfont, "Fonts/fontawesome-webfont"); } }

      private static Font _HouschkaRoundedAltBoldItalic;
      /// <summary>
      /// Each weight in this family has an Italic and an upright form, each its own field and path.
      /// The Italic entry is listed before the upright one of the same weight.
      /// </summary>
      public static Font HouschkaRoundedAltBoldItalic { get { return RHelper.Load(ref _HouschkaRoundedAltBoldItalic, "Fonts/Houschka Rounded Alt Bold Italic"); } }

      private static Font _HouschkaRoundedAltBold;
      public static Font HouschkaRoundedAltBold { get { return RHelper.Load(ref _HouschkaRoundedAltBold, "Fonts/Houschka Rounded Alt Bold"); } }

      private static Font _HouschkaRoundedAltDemiBoldItalic;
      public static Font HouschkaRoundedAltDemiBoldItalic { get { return RHelper.Load(ref _HouschkaRoundedAltDemiBoldItalic, "Fonts/Houschka Rounded Alt DemiBold Italic"); } }

      private static Font _HouschkaRoundedAltDemiBold;
      public static Font HouschkaRoundedAltDemiBold { get { return RHelper.Load(ref _HouschkaRoundedAltDemiBold, "Fonts/Houschka Rounded Alt DemiBold"); } }

      private static Font _HouschkaRoundedAltExtraBoldItalic;
      public static Font HouschkaRoundedAltExtraBoldItalic { get { return RHelper.Load(ref _HouschkaRoundedAltExtraBoldItalic, "Fonts/Houschka Rounded Alt ExtraBold Italic"); } }

      private static Font _HouschkaRoundedAltExtraBold;
      public static Font HouschkaRoundedAltExtraBold { get { return RHelper.Load(ref _HouschkaRoundedAltExtraBold, "Fonts/Houschka Rounded Alt ExtraBold"); } }

      private static Font _HouschkaRoundedAltLightItalic;
      public static Font HouschkaRoundedAltLightItalic { get { return RHelper.Load(ref _HouschkaRoundedAltLightItalic, "Fonts/Houschka Rounded Alt Light Italic"); } }

      private static Font _HouschkaRoundedAltLight;
      public static Font HouschkaRoundedAltLight { get { return RHelper.Load(ref _HouschkaRoundedAltLight, "Fonts/Houschka Rounded Alt Light"); } }

      private static Font _HouschkaRoundedAltMediumItalic;
      public static Font HouschkaRoundedAltMediumItalic { get { return RHelper.Load(ref _HouschkaRoundedAltMediumItalic, "Fonts/Houschka Rounded Alt Medium Italic"); } }

      private static Font _HouschkaRoundedAltMedium;
      public static Font HouschkaRoundedAltMedium { get { return RHelper.Load(ref _HouschkaRoundedAltMedium, "Fonts/Houschka Rounded Alt Medium"); } }

      private static Font _HouschkaRoundedAltThinItalic;
      public static Font HouschkaRoundedAltThinItalic { get { return RHelper.Load(ref _HouschkaRoundedAltThinItalic, "Fonts/Houschka Rounded Alt Thin Italic"); } }

      private static Font _HouschkaRoundedAltThin;
      public static Font HouschkaRoundedAltThin { get { return RHelper.Load(ref _HouschkaRoundedAltThin, "Fonts/Houschka Rounded Alt Thin"); } }

      /// <summary>
      /// This path has no weight or style suffix, so the property name and the file name are the
      /// same.
      /// </summary>
      private static Font _Ketizoloto;
      public static Font Ketizoloto { get { return RHelper.Load(ref _Ketizoloto, "Fonts/Ketizoloto"); } }

      private static Font _RobotoMonoBold;
      /// <summary>
      /// The RobotoMono entries use a single hyphen between family and style, like
      /// "RobotoMono-BoldItalic". The property removes only that hyphen, so the style words stay
      /// joined as they are in the file name.
      /// </summary>
      public static Font RobotoMonoBold { get { return RHelper.Load(ref _RobotoMonoBold, "Fonts/RobotoMono-Bold"); } }

      private static Font _RobotoMonoBoldItalic;
      public static Font RobotoMonoBoldItalic { get { return RHelper.Load(ref _RobotoMonoBoldItalic, "Fonts/RobotoMono-BoldItalic"); } }

      private static Font _RobotoMonoItalic;
      public static Font RobotoMonoItalic { get { return RHelper.Load(ref _RobotoMonoItalic, "Fonts/RobotoMono-Italic"); } }

      private static Font _RobotoMonoLight;
      public static Font RobotoMonoLight { get { return RHelper.Load(ref _RobotoMonoLight, "Fonts/RobotoMono-Light"); } }

      private static Font _RobotoMonoLightItalic;
      public static Font RobotoMonoLightItalic { get { return RHelper.Load(ref _RobotoMonoLightItalic, "Fonts/RobotoMono-LightItalic"); } }

      private static Font _RobotoMonoMedium;
      public static Font RobotoMonoMedium { get { return RHelper.Load(ref _RobotoMonoMedium, "Fonts/RobotoMono-Medium"); } }

      private static Font _RobotoMonoMediumItalic;
      public static Font RobotoMonoMediumItalic { get { return RHelper.Load(ref _RobotoMonoMediumItalic, "Fonts/RobotoMono-MediumItalic"); } }

      private static Font _RobotoMonoRegular;
      public static Font RobotoMonoRegular { get { return RHelper.Load(ref _RobotoMonoRegular, "Fonts/RobotoMono-Regular"); } }

      private static Font _RobotoMonoThin;
      public static Font RobotoMonoThin { get { return RHelper.Load(ref _RobotoMonoThin, "Fonts/RobotoMono-Thin"); } }

      private static Font _RobotoMonoThinItalic;
      /// <summary>
      /// The last accessor follows the same field-plus-getter pairing as every other entry. A new
      /// font is added by declaring a private static field of the asset's type and a getter that
      /// passes that field by ref with its path.
      /// </summary>
      public static Font RobotoMonoThinItalic { get { return RHelper.Load(ref _RobotoMonoThinItalic, "Fonts/RobotoMono-ThinItalic"); } }
    }
  }
}
