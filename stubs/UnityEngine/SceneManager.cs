// Stand-in for the Unity engine: SceneManager. Loading scene <index> destroys the scene's objects but
// those kept by DontDestroyOnLoad, builds Resources/Scenes/<index>.layout and brings its roots to life.
using System.IO;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            EngineLoop.UnloadScene();
            foreach (GameObject root in LayoutReader.Read(Path.Combine(Resources.Root, "Scenes", sceneBuildIndex + ".layout")))
                EngineLoop.Activate(root);
        }

        // Reports 0.9 on the next frame and loads the scene on the one after.
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            AsyncOperation operation = new AsyncOperation();
            AsyncLoader.Add(() =>
            {
                if (operation.progress < 0.9f)
                {
                    operation.progress = 0.9f;
                    return false;
                }
                LoadScene(sceneBuildIndex);
                operation.Complete();
                return true;
            });
            return operation;
        }
    }
}
