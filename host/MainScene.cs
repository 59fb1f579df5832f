// The start's MainScene scene and its prefabs.
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    public static partial class Scenes
    {
        static void BuildMainScene()
        {
        }

        static void RegisterMainScenePrefabs()
        {
        }
    }
}
