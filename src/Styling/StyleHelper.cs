/*
 * Declares an empty public class in the styling namespace.
 */
namespace QuateRel.Styling
{
  public class StyleHelper
  {
  }
}
