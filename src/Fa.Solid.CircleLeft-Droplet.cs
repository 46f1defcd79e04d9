/*
 * Provides named glyph icons as static read-only properties. Each property builds a new FontIcon
 * whose Font is FontAwesome6Solid and whose Symbol is a one-character string. The getters use =>
 * with new(), so every read creates a separate instance, and any change a caller makes to a
 * returned icon stays with that instance only. The members live in the nested partial class Solid
 * inside the partial class Fa, so glyphs declared in other partial declarations of Solid appear
 * beside these under Fa.Solid. No state is kept between reads, and no call order matters.
 */
using QuateRel.UI;

#pragma warning disable CA1707 // Identifiers should not contain underscores
#pragma warning disable IDE1006 // Naming Styles

// ReSharper disable InconsistentNaming
namespace QuateRel
{
    public static partial class Fa
    {
        public static partial class Solid
        {
            /// <summary>
            /// Because the property is expression-bodied rather than backed by a field, reading
            /// Fa.Solid.CircleLeft twice runs the initializer twice and yields two distinct
            /// objects, so ReferenceEquals on the two results is false. Caching the result in a
            /// static field instead would make every caller share, and be able to alter, one icon.
            /// </summary>
            public static FontIcon CircleLeft => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF359" };
            public static FontIcon CircleMinus => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF056" };
            public static FontIcon CircleNodes => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4E2" };
            public static FontIcon CircleNotch => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF1CE" };
            public static FontIcon CirclePause => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF28B" };
            public static FontIcon CirclePlay => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF144" };
            public static FontIcon CirclePlus => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF055" };
            public static FontIcon CircleQuestion => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF059" };
            public static FontIcon CircleRadiation => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF7BA" };
            public static FontIcon CircleRight => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF35A" };
            public static FontIcon CircleStop => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF28D" };
            public static FontIcon CircleUp => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF35B" };
            public static FontIcon CircleUser => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF2BD" };
            public static FontIcon CircleXmark => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF057" };
            /// <summary>
            /// Checked member by member, the properties run in case-insensitive alphabetical order
            /// of their names. CommentsDollar comes before CommentSlash because 'd' sorts before
            /// 'l' once case is ignored, and Download comes before DownLong because 'a' sorts
            /// before 'n'. A new glyph placed at its sorted position keeps that order.
            /// </summary>
            public static FontIcon City => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF64F" };
            public static FontIcon Clapperboard => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE131" };
            public static FontIcon Clipboard => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF328" };
            public static FontIcon ClipboardCheck => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF46C" };
            public static FontIcon ClipboardList => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF46D" };
            public static FontIcon ClipboardQuestion => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4E3" };
            public static FontIcon ClipboardUser => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF7F3" };
            /// <summary>
            /// Font is set in every initializer here, not inherited from a shared default, and
            /// FontAwesome6Solid is a member of the enum nested in FontIcon. Moving a single glyph
            /// to another font means changing only its own initializer; the other properties are
            /// unaffected.
            /// </summary>
            public static FontIcon Clock => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF017" };
            public static FontIcon ClockRotateLeft => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF1DA" };
            public static FontIcon Clone => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF24D" };
            public static FontIcon ClosedCaptioning => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF20A" };
            public static FontIcon Cloud => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF0C2" };
            public static FontIcon CloudArrowDown => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF0ED" };
            public static FontIcon CloudArrowUp => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF0EE" };
            public static FontIcon CloudBolt => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF76C" };
            public static FontIcon CloudMeatball => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF73B" };
            public static FontIcon CloudMoon => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF6C3" };
            public static FontIcon CloudMoonRain => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF73C" };
            public static FontIcon CloudRain => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF73D" };
            public static FontIcon CloudShowersHeavy => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF740" };
            public static FontIcon CloudShowersWater => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4E4" };
            public static FontIcon CloudSun => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF6C4" };
            public static FontIcon CloudSunRain => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF743" };
            public static FontIcon Clover => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE139" };
            /// <summary>
            /// The object initializer runs after FontIcon's parameterless constructor and assigns
            /// Font first, then Symbol. The icon a caller receives therefore carries these two
            /// values in place of whatever the constructor set for those properties, while any
            /// other FontIcon property keeps its constructor value.
            /// </summary>
            public static FontIcon Code => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF121" };
            public static FontIcon CodeBranch => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF126" };
            public static FontIcon CodeCommit => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF386" };
            public static FontIcon CodeCompare => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE13A" };
            public static FontIcon CodeFork => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE13B" };
            public static FontIcon CodeMerge => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF387" };
            public static FontIcon CodePullRequest => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE13C" };
            public static FontIcon Coins => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF51E" };
            public static FontIcon ColonSign => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE140" };
            /// <summary>
            /// These are static members of a static nested class, so callers reach them as
            /// Fa.Solid.Comment with no instance. Every name must be unique within Solid across all
            /// its partial declarations, or the build fails with a duplicate-member error.
            /// </summary>
            public static FontIcon Comment => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF075" };
            public static FontIcon CommentDollar => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF651" };
            public static FontIcon CommentDots => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF4AD" };
            public static FontIcon CommentMedical => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF7F5" };
            public static FontIcon Comments => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF086" };
            public static FontIcon CommentsDollar => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF653" };
            public static FontIcon CommentSlash => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF4B3" };
            public static FontIcon CommentSms => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF7CD" };
            public static FontIcon CompactDisc => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF51F" };
            public static FontIcon Compass => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF14E" };
            public static FontIcon CompassDrafting => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF568" };
            public static FontIcon Compress => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF066" };
            public static FontIcon Computer => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4E5" };
            public static FontIcon ComputerMouse => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF8CC" };
            public static FontIcon Cookie => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF563" };
            public static FontIcon CookieBite => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF564" };
            public static FontIcon Copy => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF0C5" };
            public static FontIcon Copyright => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF1F9" };
            public static FontIcon Couch => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF4B8" };
            public static FontIcon Cow => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF6C8" };
            public static FontIcon CreditCard => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF09D" };
            public static FontIcon Crop => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF125" };
            public static FontIcon CropSimple => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF565" };
            public static FontIcon Cross => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF654" };
            public static FontIcon Crosshairs => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF05B" };
            public static FontIcon Crow => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF520" };
            public static FontIcon Crown => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF521" };
            public static FontIcon Crutch => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF7F7" };
            public static FontIcon CruzeiroSign => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE152" };
            public static FontIcon Cube => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF1B2" };
            public static FontIcon Cubes => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF1B3" };
            public static FontIcon CubesStacked => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4E6" };
            public static FontIcon D => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "D" };
            public static FontIcon Database => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF1C0" };
            public static FontIcon DeleteLeft => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF55A" };
            public static FontIcon Democrat => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF747" };
            public static FontIcon Desktop => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF390" };
            public static FontIcon Dharmachakra => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF655" };
            public static FontIcon DiagramNext => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE476" };
            public static FontIcon DiagramPredecessor => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE477" };
            public static FontIcon DiagramProject => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF542" };
            public static FontIcon DiagramSuccessor => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE47A" };
            public static FontIcon Diamond => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF219" };
            public static FontIcon DiamondTurnRight => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF5EB" };
            public static FontIcon Dice => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF522" };
            /// <summary>
            /// C# identifiers may hold digits after the first character, which is why DiceD20 and
            /// DiceD6 are valid names. They keep their case-insensitive alphabetical place because
            /// '2' sorts before '6'.
            /// </summary>
            public static FontIcon DiceD20 => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF6CF" };
            public static FontIcon DiceD6 => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF6D1" };
            public static FontIcon DiceFive => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF523" };
            public static FontIcon DiceFour => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF524" };
            public static FontIcon DiceOne => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF525" };
            public static FontIcon DiceSix => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF526" };
            public static FontIcon DiceThree => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF527" };
            public static FontIcon DiceTwo => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF528" };
            public static FontIcon Disease => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF7FA" };
            public static FontIcon Display => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE163" };
            public static FontIcon Divide => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF529" };
            public static FontIcon Dna => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF471" };
            public static FontIcon Dog => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF6D3" };
            /// <summary>
            /// The "$" here is an ordinary character in a regular string literal. It only starts
            /// interpolation when it is placed before the opening quote, so Symbol is the
            /// one-character string "$" and nothing is formatted.
            /// </summary>
            public static FontIcon DollarSign => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "$" };
            public static FontIcon Dolly => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF472" };
            public static FontIcon DongSign => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE169" };
            public static FontIcon DoorClosed => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF52A" };
            public static FontIcon DoorOpen => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF52B" };
            public static FontIcon Dove => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF4BA" };
            /// <summary>
            /// However long the name is, the getter has the same cost as the others: one FontIcon
            /// allocation and two property assignments per read.
            /// </summary>
            public static FontIcon DownLeftAndUpRightToCenter => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF422" };
            public static FontIcon Download => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF019" };
            public static FontIcon DownLong => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF309" };
            public static FontIcon Dragon => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF6D5" };
            public static FontIcon DrawPolygon => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF5EE" };
            /// <summary>
            /// Last member of this run, built the same way as the rest. A caller that reads it
            /// inside a loop gets a new FontIcon on each pass, so storing the result in a local
            /// avoids repeated allocations when one instance is enough.
            /// </summary>
            public static FontIcon Droplet => new() { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF043" };
        }
    }
}
