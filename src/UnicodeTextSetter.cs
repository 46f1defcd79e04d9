using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel
{
    [RequireComponent(typeof(Text))]
    public class UnicodeTextSetter : MonoBehaviour
    {
        public string UnicodeText;

        public void Awake()
        {
            // Regex.Unescape throws on an escape it does not recognize, which leaves the text
            // unset.
            GetComponent<Text>().text = Regex.Unescape(UnicodeText);
        }
    }
}
