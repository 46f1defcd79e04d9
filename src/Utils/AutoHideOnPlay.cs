/*
 * Deactivates its own GameObject as soon as Unity calls Awake, hiding it on load.
 */
using UnityEngine;

namespace QuateRel.Utils
{
    public class AutoHideOnPlay : MonoBehaviour
    {
        public void Awake()
        {
            gameObject.SetActive(false);
        }
    }
}
