// Stand-ins for the scroll-snap components, which the scripts only name.
using UnityEngine;

namespace DanielLochner.Assets.SimpleScrollSnap
{
    public class SimpleScrollSnap : MonoBehaviour
    {
    }
}

namespace UnityEngine.UI.Extensions
{
    public class VerticalScrollSnap : MonoBehaviour
    {
    }
}
