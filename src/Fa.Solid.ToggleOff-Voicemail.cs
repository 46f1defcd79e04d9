/*
 * Supplies a set of icon descriptors as read-only static properties. Each property builds a
 * FontIcon that pairs the FontAwesome6Solid member of FontIcon.FontIconFont with a one-character
 * Symbol string. Fa and its nested Solid class are both static and partial, so these properties
 * join other members declared under the same classes elsewhere and are reached as Fa.Solid.Name.
 * The getters share no field or cache: every one constructs its result on each read, so there is
 * no call order to keep and nothing one read leaves behind for the next.
 */
using UnityEngine;
using QuateRel.UI;

namespace QuateRel
{
  public static partial class Fa
  {
    public static partial class Solid
    {
      /// <summary>
      /// Every property in this class has the same shape. It has a getter and no setter, so
      /// Fa.Solid.ToggleOff can be read but not assigned, and no backing field, so its value is
      /// rebuilt on each access. The object initializer first runs FontIcon's parameterless
      /// constructor, then assigns Font and then Symbol; any other member of FontIcon keeps
      /// whatever that constructor gave it.
      /// </summary>
      public static FontIcon ToggleOff
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF204" };
        }
      }

      /// <summary>
      /// Entries are kept in alphabetical order of their names, ignoring case. ToggleOn follows
      /// ToggleOff because, lowercased, 'toggleoff' and 'toggleon' first differ at the eighth
      /// letter, where 'f' sorts before 'n'. Keeping the order lets a reader find an entry by name
      /// and spot a duplicate next to its twin.
      /// </summary>
      public static FontIcon ToggleOn
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF205" };
        }
      }

      /// <summary>
      /// A name that is a prefix of another sorts first, so Toilet precedes ToiletPaper. After
      /// that, lowercased 'toiletpa' &lt; 'toiletpo' &lt; 'toilets' places ToiletPaper and
      /// ToiletPaperSlash, then ToiletPortable, then ToiletsPortable.
      /// </summary>
      public static FontIcon Toilet
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF7D8" };
        }
      }

      public static FontIcon ToiletPaper
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF71E" };
        }
      }

      public static FontIcon ToiletPaperSlash
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE072" };
        }
      }

      public static FontIcon ToiletPortable
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE583" };
        }
      }

      public static FontIcon ToiletsPortable
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE584" };
        }
      }

      public static FontIcon Toolbox
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF552" };
        }
      }

      public static FontIcon Tooth
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF5C9" };
        }
      }

      public static FontIcon ToriiGate
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF6A1" };
        }
      }

      public static FontIcon Tornado
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF76F" };
        }
      }

      /// <summary>
      /// Because Solid is partial, a property of this name declared in another part of Fa.Solid
      /// would be a duplicate member and the build would fail. A name added here has to be unique
      /// across every part of the class, not only within this file.
      /// </summary>
      public static FontIcon TowerBroadcast
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF519" };
        }
      }

      public static FontIcon TowerCell
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE585" };
        }
      }

      public static FontIcon TowerObservation
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE586" };
        }
      }

      public static FontIcon Tractor
      {
        get
        {
          // Since the getter builds a new result each time, setting Font or Symbol on an icon
          // obtained from Tractor changes only that icon. The next read of Tractor again yields
          // exactly the values written in this initializer.
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF722" };
        }
      }

      public static FontIcon Trademark
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF25C" };
        }
      }

      public static FontIcon TrafficLight
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF637" };
        }
      }

      public static FontIcon Trailer
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE041" };
        }
      }

      public static FontIcon Train
      {
        get
        {
          // A caller that shows the same icon many times, for example once per frame, can store
          // one read of Train in a variable rather than reading the property again. That skips
          // running the constructor and initializer on each use.
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF238" };
        }
      }

      public static FontIcon TrainSubway
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF239" };
        }
      }

      public static FontIcon TrainTram
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE5B4" };
        }
      }

      public static FontIcon Transgender
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF225" };
        }
      }

      /// <summary>
      /// Trash and TrashCan, like their ArrowUp forms, are separate entries with different Symbol
      /// values. A getter returns only the literal written in it, with no lookup or fallback
      /// between related names, so choosing one name over the other selects a different symbol.
      /// </summary>
      public static FontIcon Trash
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF1F8" };
        }
      }

      public static FontIcon TrashArrowUp
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF829" };
        }
      }

      public static FontIcon TrashCan
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF2ED" };
        }
      }

      public static FontIcon TrashCanArrowUp
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF82A" };
        }
      }

      public static FontIcon Tree
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF1BB" };
        }
      }

      public static FontIcon TreeCity
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE587" };
        }
      }

      public static FontIcon TriangleExclamation
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF071" };
        }
      }

      public static FontIcon Trophy
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF091" };
        }
      }

      public static FontIcon Trowel
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE589" };
        }
      }

      public static FontIcon TrowelBricks
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE58A" };
        }
      }

      public static FontIcon Truck
      {
        get
        {
          // Nothing in this code checks that a Symbol has a glyph in the chosen font. The pairing
          // of Font and Symbol is fixed only by what each initializer states, so an edited Symbol
          // is accepted as written.
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF0D1" };
        }
      }

      public static FontIcon TruckArrowRight
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE58B" };
        }
      }

      public static FontIcon TruckDroplet
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE58C" };
        }
      }

      public static FontIcon TruckFast
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF48B" };
        }
      }

      public static FontIcon TruckField
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE58D" };
        }
      }

      public static FontIcon TruckFieldUn
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE58E" };
        }
      }

      public static FontIcon TruckFront
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE2B7" };
        }
      }

      public static FontIcon TruckMedical
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF0F9" };
        }
      }

      public static FontIcon TruckMonster
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF63B" };
        }
      }

      /// <summary>
      /// TruckMoving comes after TruckMonster: lowercased, both begin 'truckmo', and the next
      /// letters, 'n' and 'v', decide the order.
      /// </summary>
      public static FontIcon TruckMoving
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF4DF" };
        }
      }

      public static FontIcon TruckPickup
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF63C" };
        }
      }

      public static FontIcon TruckPlane
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE58F" };
        }
      }

      public static FontIcon TruckRampBox
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF4DE" };
        }
      }

      public static FontIcon Tty
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF1E4" };
        }
      }

      /// <summary>
      /// TurkishLiraSign follows Tty because the second letters differ, with 't' before 'u'.
      /// TurnDown then follows it, since 'turk' sorts before 'turn'.
      /// </summary>
      public static FontIcon TurkishLiraSign
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE2BB" };
        }
      }

      public static FontIcon TurnDown
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF3BE" };
        }
      }

      public static FontIcon TurnUp
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF3BF" };
        }
      }

      public static FontIcon Tv
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF26C" };
        }
      }

      public static FontIcon U
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "U" };
        }
      }

      public static FontIcon Umbrella
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF0E9" };
        }
      }

      public static FontIcon UmbrellaBeach
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF5CA" };
        }
      }

      public static FontIcon Underline
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF0CD" };
        }
      }

      public static FontIcon UniversalAccess
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF29A" };
        }
      }

      public static FontIcon Unlock
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF09C" };
        }
      }

      public static FontIcon UnlockKeyhole
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF13E" };
        }
      }

      public static FontIcon UpDown
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF338" };
        }
      }

      public static FontIcon UpDownLeftRight
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF0B2" };
        }
      }

      public static FontIcon Upload
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF093" };
        }
      }

      /// <summary>
      /// The ordering ignores case: Upload precedes UpLong because 'uploa' sorts before 'uplon'
      /// once both are lowercased. An ordinal comparison would put UpLong first, since 'L' (0x4C)
      /// is smaller than 'l' (0x6C).
      /// </summary>
      public static FontIcon UpLong
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF30C" };
        }
      }

      public static FontIcon UpRightAndDownLeftFromCenter
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF424" };
        }
      }

      public static FontIcon UpRightFromSquare
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF35D" };
        }
      }

      public static FontIcon User
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF007" };
        }
      }

      public static FontIcon UserAstronaut
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF4FB" };
        }
      }

      public static FontIcon UserCheck
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF4FC" };
        }
      }

      public static FontIcon UserClock
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF4FD" };
        }
      }

      public static FontIcon UserDoctor
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF0F0" };
        }
      }

      public static FontIcon UserGear
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF4FE" };
        }
      }

      public static FontIcon UserGraduate
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF501" };
        }
      }

      public static FontIcon UserGroup
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF500" };
        }
      }

      public static FontIcon UserInjured
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF728" };
        }
      }

      public static FontIcon UserLarge
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF406" };
        }
      }

      public static FontIcon UserLargeSlash
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF4FA" };
        }
      }

      public static FontIcon UserLock
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF502" };
        }
      }

      public static FontIcon UserMinus
      {
        get
        {
          // Each read builds a new FontIcon, but the Symbol it receives comes from a string
          // literal. C# makes equal literals within one assembly refer to a single interned
          // string, so repeated reads share that string rather than creating a new one.
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF503" };
        }
      }

      public static FontIcon UserNinja
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF504" };
        }
      }

      public static FontIcon UserNurse
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF82F" };
        }
      }

      public static FontIcon UserPen
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF4FF" };
        }
      }

      public static FontIcon UserPlus
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF234" };
        }
      }

      public static FontIcon Users
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF0C0" };
        }
      }

      public static FontIcon UsersBetweenLines
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE591" };
        }
      }

      public static FontIcon UserSecret
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF21B" };
        }
      }

      public static FontIcon UsersGear
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF509" };
        }
      }

      public static FontIcon UserShield
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF505" };
        }
      }

      /// <summary>
      /// User, Users and their variants interleave under this ordering. UserSlash comes before
      /// UsersLine because both lowercase to a shared 'usersl' start and the next letters are 'a'
      /// and 'i', although one name reads as User plus Slash and the other as Users plus Line.
      /// </summary>
      public static FontIcon UserSlash
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF506" };
        }
      }

      public static FontIcon UsersLine
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE592" };
        }
      }

      public static FontIcon UsersRays
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE593" };
        }
      }

      public static FontIcon UsersRectangle
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE594" };
        }
      }

      public static FontIcon UsersSlash
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE073" };
        }
      }

      public static FontIcon UsersViewfinder
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE595" };
        }
      }

      /// <summary>
      /// UserTag follows UsersViewfinder because, after 'user', 't' sorts after 's'.
      /// </summary>
      public static FontIcon UserTag
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF507" };
        }
      }

      public static FontIcon UserTie
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF508" };
        }
      }

      public static FontIcon UserXmark
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF235" };
        }
      }

      public static FontIcon Utensils
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF2E7" };
        }
      }

      public static FontIcon V
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "V" };
        }
      }

      public static FontIcon VanShuttle
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF5B6" };
        }
      }

      /// <summary>
      /// Vault follows VanShuttle since 'van' sorts before 'vau'.
      /// </summary>
      public static FontIcon Vault
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE2C5" };
        }
      }

      public static FontIcon VectorSquare
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF5CB" };
        }
      }

      public static FontIcon Venus
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF221" };
        }
      }

      public static FontIcon VenusDouble
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF226" };
        }
      }

      public static FontIcon VenusMars
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF228" };
        }
      }

      public static FontIcon Vest
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE085" };
        }
      }

      public static FontIcon VestPatches
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE086" };
        }
      }

      public static FontIcon Vial
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF492" };
        }
      }

      public static FontIcon VialCircleCheck
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE596" };
        }
      }

      /// <summary>
      /// Vials precedes VialVirus because the fifth letters are 's' and 'v', so a plural and a
      /// compound of the same stem need not sit together. VialCircleCheck falls between Vial and
      /// Vials.
      /// </summary>
      public static FontIcon Vials
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF493" };
        }
      }

      public static FontIcon VialVirus
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE597" };
        }
      }

      public static FontIcon Video
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF03D" };
        }
      }

      public static FontIcon VideoSlash
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF4E2" };
        }
      }

      public static FontIcon Vihara
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF6A7" };
        }
      }

      public static FontIcon Virus
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE074" };
        }
      }

      public static FontIcon VirusCovid
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4A8" };
        }
      }

      public static FontIcon VirusCovidSlash
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE4A9" };
        }
      }

      public static FontIcon Viruses
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE076" };
        }
      }

      /// <summary>
      /// VirusSlash follows Viruses because, after the shared 'virus', 'e' sorts before 's'.
      /// </summary>
      public static FontIcon VirusSlash
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uE075" };
        }
      }

      /// <summary>
      /// Voicemail is the last entry in this file; 'vo' sorts after 'vi', so it follows every Vi-
      /// name from Vial through VirusSlash.
      /// </summary>
      public static FontIcon Voicemail
      {
        get
        {
          return new FontIcon { Font = FontIcon.FontIconFont.FontAwesome6Solid, Symbol = "\uF897" };
        }
      }
    }
  }
}
