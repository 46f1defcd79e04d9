/*
 * Fluent builder for a cost tooltip. The message and position are fixed at construction, and the
 * colour and alignment can be overridden. Show applies everything to the tooltip and displays it.
 */
using UnityEngine;

namespace QuateRel.Tools
{
    /// <summary>
    /// Being a struct, each setter returns a modified copy. Chained calls work, but a copy stored
    /// earlier does not see later changes.
    /// </summary>
    public struct ToolHintBuilder
    {
        private static readonly Color _defaultColor = (Color)ColorHelper.FromHexString("ffffffe6");

        private readonly string _message;

        private readonly Vector3 _position;

        private readonly CostTooltip _toolHint;

        private Color _color;

        private TextAlignment _textAlignment;

        public ToolHintBuilder(CostTooltip toolHint, Vector3 position, string message)
        {
            _message = message;
            _position = position;
            _toolHint = toolHint;
            // The colour and alignment start at the default colour and left alignment unless a
            // setter overrides them.
            _color = _defaultColor;
            _textAlignment = TextAlignment.Left;
        }

        public ToolHintBuilder SetColor(Color color)
        {
            _color = color;

            return this;
        }

        public ToolHintBuilder SetTextAlignment(TextAlignment textAlignment)
        {
            _textAlignment = textAlignment;

            return this;
        }

        public void Show()
        {
            // Position and alignment are applied before the message, and the tooltip is shown
            // last.
            _toolHint.SetPosition(_position, false);
            _toolHint.SetTextAlignment(_textAlignment);
            _toolHint.SetMessage(_message, _color);
            _toolHint.Show();
        }
    }
}
