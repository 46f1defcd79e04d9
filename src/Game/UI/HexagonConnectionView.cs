/*
 * Hexagon cell that labels a connection with a letter and cycles through the icons of its items
 * every three seconds. SetData gives it the item list and index and snaps the display to its
 * target state. Update then advances the timer and eases the alpha of the letter and the icon each
 * frame. Hovering shows the letter over a dimmed icon.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace QuateRel.Game.UI
{
    public class HexagonConnectionView : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        private Color _color;
        private float _elapsedTime;
        private bool _forcedToShowText;
        private RawImage _image;
        private List<Item> _items;
        private Item _itemToShow;
        private Text _text;

        public void Initialize(Color color)
        {
            _color = color;
            // Starting the timer at a random value between 0 and 1 second staggers separate views,
            // so they don't switch icons in step.
            _elapsedTime = Random.value;
            _image = transform.Find<RawImage>("Thumb");
            _text = transform.Find<Text>("Letter");
            _text.color = color;
            transform.Find<Image>("Border").color = color;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            _forcedToShowText = true;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            _forcedToShowText = false;
        }

        public void SetData(List<Item> items, int index)
        {
            _itemToShow = null;
            _items = items;
            _text.text = index.ToCapitalLetter();
            InvalidateNextItem();
            Invalidate(true);
        }

        protected void Update()
        {
            _elapsedTime += Time.unscaledDeltaTime;
            // The timer counts unscaled time, so Time.timeScale does not affect the icon cycle.
            if (_elapsedTime > 3)
            {
                _elapsedTime = 0;
                InvalidateNextItem();
            }
            Invalidate(false);
        }

        private void Invalidate(bool force)
        {
            var animationSpeed = 12f * Time.unscaledDeltaTime;
            var targetTextAlpha = _itemToShow == null || _forcedToShowText ? 1 : 0;
            // Without force, alpha moves 12 * deltaTime of the way to its target; at 60 fps that
            // is 20% per frame. The letter targets full opacity when there is no item or while
            // hovered.
            _text.color = _color.WithAlpha(force ? targetTextAlpha : Mathf.Lerp(_text.color.a, targetTextAlpha, animationSpeed));
            // Icon alpha targets 0 with no item, 0.2 while hovered, and otherwise 1.
            var targetImageAlpha = _itemToShow == null ? 0 : _forcedToShowText ? 0.2f : 1;
            _image.color = Color.white.WithAlpha(force ? targetImageAlpha : Mathf.Lerp(_image.color.a, targetImageAlpha, animationSpeed));
        }

        private void InvalidateNextItem()
        {
            // With an empty list, _itemToShow stays null as SetData left it, so the icon is hidden
            // and the letter is shown.
            if (_items.Count > 0)
                _itemToShow = _itemToShow != null ? _items.Next(_itemToShow) : _items[0];
            if (_image.SetActive(_itemToShow != null))
                _image.SetSpriteAndResizeHorizontally(LazyManager<IconRenderer>.Current.GetRawItemIcon(_itemToShow));
        }
    }
}
