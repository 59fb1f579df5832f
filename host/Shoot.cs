// The start's Shoot scene and its prefabs.
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    public static partial class Scenes
    {
        static void BuildShoot()
        {
        }

        static void RegisterShootPrefabs()
        {
        }
    }
}
