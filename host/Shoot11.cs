// The start's Shoot11 scene and its prefabs.
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    public static partial class Scenes
    {
        static void BuildShoot11()
        {
        }

        static void RegisterShoot11Prefabs()
        {
        }
    }
}
