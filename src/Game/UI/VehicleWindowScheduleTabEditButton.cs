/*
 * Draws the schedule tab's edit button, which runs the caller's action on click and is styled by
 * whether the vehicle belongs to a route: with a route it is filled in the route colour with white
 * text, and without one it is outlined with black text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Audio;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI
{
    public class VehicleWindowScheduleTabEditButton : MonoBehaviour
    {
        private Graphic _fill;
        private Text _icon;
        private VehicleWindowScheduleTab _scheduleTab;
        private Transform _stroke;
        private Text _text;
        private ButtonEx _button;
        private Tracks.Vehicle _vehicle;
        
        /// <summary>
        /// Must run before Invalidate, which reads _vehicle. The label is upper-cased once here.
        /// </summary>
        public void Initialize(VehicleWindowScheduleTab scheduleTab, Action onClick)
        {
            _vehicle = scheduleTab.Vehicle;
            _scheduleTab = scheduleTab;

            _fill = transform.Find<Graphic>("Fill");
            _stroke = transform.Find("Stroke");
            _icon = transform.Find<Text>("Icon");
            _text = transform.Find<Text>("Text");
            _text.text = S.VehicleWindowScheduleTabEditButton.ToUpper();

            _button = GetComponent<ButtonEx>();
            _button.onClick.AddListener(() =>
            {
                onClick.Invoke();
            });

            Invalidate();
        }

        /// <summary>
        /// Reads the route at call time, so the style shows the state only as of the latest call.
        /// </summary>
        public void Invalidate()
        {
            var route = _vehicle.Route;
            if (route != null)
            {
                _fill.color = route.Color;
                _fill.SetActive(true);
                _stroke.SetActive(false);
                _icon.color = Color.white;
                _text.color = Color.white;
            }
            else
            {
                _fill.SetActive(false);
                _stroke.SetActive(true);
                _icon.color = Color.black;
                _text.color = Color.black;
            }
        }
    }
}
