// Stand-in for the Kino image effects: Obscurance, the camera's ambient occlusion effect. The game only switches it
// on and off; nothing is drawn.
using UnityEngine;

namespace Kino
{
    public class Obscurance : MonoBehaviour
    {
    }
}
