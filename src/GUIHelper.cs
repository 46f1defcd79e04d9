/*
 * Lets code draw immediate-mode GUI without its own MonoBehaviour: Draw queues a callback on a
 * shared object created on first use, the drawer runs every queued callback in each OnGUI pass
 * below a 50-pixel gap, and the controller empties the queue at the end of each frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel
{
    public class GUIHelper
    {
        private static GUIHelperDrawer _drawer;

        public static void Draw(Action action)
        {
            if (_drawer == null)
            {
                _drawer = new GameObject("GUIHelperDrawer").AddComponent<GUIHelperDrawer>();
                _drawer.gameObject.AddComponent<GUIHelperDrawerController>();
            }

            _drawer.Actions.Add(action);
        }

    }

    public class GUIHelperDrawer : MonoBehaviour
    {
        public List<Action> Actions { get; private set; } = new List<Action>();

        public void OnGUI()
        {
            GUILayout.Space(50);
            foreach (var action in Actions)
            {
                action();
            }
        }
    }

    public class GUIHelperDrawerController : MonoBehaviour
    {
        public IEnumerator Start()
        {
            var waitForEndOfFrame = new WaitForEndOfFrame();
            var drawer = GetComponent<GUIHelperDrawer>();

            while (true)
            {
                yield return waitForEndOfFrame;

                enabled = drawer.Actions.Count > 0;
                // Because of this clear, a callback shows for one frame only and must be queued
                // again every frame.
                drawer.Actions.Clear();
            }
        }
    }

}
