/*
 * Lists five grades from 0 to 4; C and D are aliases with Normal's value 2 and Low's value 1.
 */
using QuateRel.UI;
using UnityEngine.UI;
using QuateRel.Serialization;
using QuateRel.Localization;

namespace QuateRel.Cities
{
    public enum Grade
    {
        VeryLow,
        Low,
        Normal,
        High,
        VeryHigh,
        C = Normal,
        D = Low
    }
}
