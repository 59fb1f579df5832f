// The start's scenes and prefabs, built in code as the Unity scenes and prefabs would hold them.
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static bool registered;

        /// <summary>Registers the scenes under their build index (0 Loading, 1 MainScene, 2 Shoot, 3 Shoot11) and the prefabs.</summary>
        public static void RegisterAll()
        {
            if (registered) return;
            registered = true;
            Physics.gravity = new Vector3(0, -30, 0);
            Engine.RegisterScene("Loading", () => new GameObject("loading").AddComponent<loading>());
            Engine.RegisterScene("MainScene", BuildMainScene);
            Engine.RegisterScene("Shoot", BuildShoot);
            Engine.RegisterScene("Shoot11", BuildShoot11);
            RegisterShared();
            RegisterMainScenePrefabs();
            RegisterShootPrefabs();
            RegisterShoot11Prefabs();
        }
    }
}
