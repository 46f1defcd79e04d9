/*
 * Builds one row of the frequency picker. The row shows the frequency's name, a count when more
 * than one vehicle already uses that frequency, and a check when any vehicle does. Click, pointer
 * enter and pointer exit forward to the callbacks passed to Initialize, which must run before
 * pointer events arrive.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using QuateRel.Tracks;
using QuateRel.UI;

namespace QuateRel.Game.UI.VehicleWear {
    public class VehicleWearServiceIntervalPickerItem : PrefabView, IPointerEnterHandler, IPointerExitHandler {
        private Action _onPointerEnter;
        private Action _onPointerExit;

        public void Initialize(VehicleServiceFrequency frequency, int count, Action onClick, Action onPointerEnter, Action onPointerExit) {
            _onPointerEnter = onPointerEnter;
            _onPointerExit = onPointerExit;

            SetText("Name", Common.GetServiceIntervalString(frequency).ToUpper());

            // A single vehicle shows only the check, without a count.
            if (SetActive("Count", count > 1, out Text countText)) {
                SetText(countText, count.Nicify());
            }

            SetActive("Check", count > 0);
            SetOnClick("", onClick);
        }

        public void OnPointerEnter(PointerEventData eventData) {
            _onPointerEnter.Invoke();
        }

        public void OnPointerExit(PointerEventData eventData) {
            _onPointerExit.Invoke();
        }
    }
}
