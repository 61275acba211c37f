using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneDebugger : MonoBehaviour
{ 
    public Object sceneObject;
    public int buildIndex;

    void Awake()
    {
        // Resolves the build index from the asset's name so Load and Unload can work by index
        // alone; the build settings know the scene whether it is loaded or not.
        buildIndex = SceneUtility.GetBuildIndexByScenePath(sceneObject.name);
    }

    public void Unload()
    {
        // The isLoaded checks keep repeat calls from unloading twice or stacking a second additive
        // copy.
        if (SceneManager.GetSceneByBuildIndex(buildIndex).isLoaded)
            SceneManager.UnloadSceneAsync(buildIndex);
    }

    public void Load()
    {
        if (!SceneManager.GetSceneByBuildIndex(buildIndex).isLoaded)
            SceneManager.LoadSceneAsync(buildIndex, LoadSceneMode.Additive);
    }
}
