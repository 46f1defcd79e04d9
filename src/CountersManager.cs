/*
 * Shows every public static int field of Counters on screen for debugging. The fields are found by
 * reflection once, sorted by name and reset to zero at initialization. Then, each frame while
 * DebugSettings.Counters is on, each field becomes one "Name value" line that is drawn in a text
 * area.
 */
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace QuateRel
{
    public class CountersManager : Manager<CountersManager>
    {
        private readonly StringBuilder _stringBuilder = new StringBuilder();
        private FieldInfo[] _fields;

        protected override void OnInitialize()
        {
            _fields = (from x in typeof(Counters).GetFields()
                       where x.IsStatic && x.FieldType == typeof(int)
                       orderby x.Name
                       select x).ToArray();
            FieldInfo[] fields = _fields;
            foreach (FieldInfo fieldInfo in fields)
            {
                fieldInfo.SetValue(null, 0);
            }
        }
        protected override void OnUpdate()
        {
            if (!DebugSettings.Counters)
            {
                return;
            }
            _stringBuilder.Clear();
            for (int i = 0; i < _fields.Length; i++)
            {
                FieldInfo fieldInfo = _fields[i];
                _stringBuilder.Append(fieldInfo.Name);
                _stringBuilder.Append(" ");
                _stringBuilder.Append(((int)fieldInfo.GetValue(null)).ToString());
                // No line break follows the last field, so the text area has no trailing empty
                // line.
                if (i < _fields.Length - 1)
                {
                    _stringBuilder.AppendLine();
                }
            }
            GUIHelper.Draw(delegate
            {
                // The delegate reads the reused builder when it runs, not when it is created.
                GUILayout.TextArea(_stringBuilder.ToString());
            });
        }
    }
}
