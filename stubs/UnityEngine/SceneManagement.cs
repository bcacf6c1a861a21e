// Stand-in of the Unity engine's scene loading: the scenes are the ones the example registers in Engine.scenes.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            if (!Engine.scenes.TryGetValue(sceneName, out var build))
            {
                Debug.Log("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            Engine.scene = sceneName;
            Engine.objects = new List<GameObject>();
            Engine.invokes.Clear();
            Engine.routines.Clear();
            build();
        }
    }
}
