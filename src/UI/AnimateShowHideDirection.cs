/*
 * Direction of a show or hide animation.
 */
namespace QuateRel.UI;

public enum AnimateShowHideDirection
{
    Show,
    Hide
}
