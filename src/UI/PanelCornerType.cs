/*
 * Panel corner styles; Round5 is 0, so it is the default.
 */
namespace QuateRel.UI;

public enum PanelCornerType
{
    Round3 = 3,
    Round5 = 0,
    Round10 = 1,
    Custom = 2    
}
