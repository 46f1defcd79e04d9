// Stand-in for the Graphy performance overlay: GraphyManager, the overlay's component that the game loads from its
// resources. Nothing is measured or drawn.
using UnityEngine;

namespace Tayx.Graphy
{
    public class GraphyManager : MonoBehaviour
    {
    }
}
