/*
 * On initialization, adds a WindZone to the manager's GameObject and turns that object 30 degrees
 * around the vertical axis.
 */
using UnityEngine;

namespace QuateRel
{
    public class WindManager : Manager<WindManager>
    {
        protected override void OnInitialize()
        {
            Behaviour.gameObject.AddComponent<WindZone>();
            Behaviour.transform.eulerAngles = new Vector3(0, 30, 0);
        }
    }
}
