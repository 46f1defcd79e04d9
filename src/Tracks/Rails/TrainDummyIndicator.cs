/*
 * Shows a debug text label one unit above a target transform. Initilize sets the target and text
 * and shows the template. The label is visible only while the debug setting is on and the target
 * exists.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.Tracks.Rails
{
    public class TrainDummyIndicator : WorldIndicator
    {
        public Text Template;
        private Transform _target;
        protected override bool RoundPosition => false;

        public void Initilize(string value, Transform target)
        {
            _target = target;
            Template.gameObject.SetActive(true);
            Template.text = value;
        }

        protected override Vector3 GetWorldPosition()
        {
            return _target.transform.position + Vector3.up * 1;
        }

        public override bool IsVisible => DebugSettings.TrainDummy && _target != null;
    }
}
