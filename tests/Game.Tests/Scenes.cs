// The host's part for the tests: the object trees that the game's scenes and prefabs hold.
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static Camera MainCamera()
    {
        GameObject go = new GameObject("Main Camera");
        // The MainCamera tag is what Camera.main looks up, and Pointer turns world points into
        // screen points through Camera.main.
        go.tag = "MainCamera";
        return go.AddComponent<Camera>();
    }

    /// <summary>The loading screen prefab, as SceneLoading2 looks it up.</summary>
    public static void RegisterSceneLoading()
    {
        GameObject root = new GameObject("SceneLoading2");
        // Built while inactive, registered, and only then turned back on.
        root.SetActive(false);
        SceneLoading2 loading = root.AddComponent<SceneLoading2>();
        loading.group = root.AddComponent<CanvasGroup>();
        loading.loadingContent = Child(root, "loadingContent").transform;
        loading._skeModel = Child(loading.loadingContent.gameObject, "model").AddComponent<SkeletonGraphic>();
        Child(root, "AdCover").AddComponent<Image>();
        Resources.RegisterPrefab("DUG1001/SceneLoading2", root);
        root.SetActive(true);
    }

    public static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        // Passing false keeps the new child's local position, rotation and scale at their defaults
        // instead of holding its world pose.
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    public static AudioClip Clip(string name, float seconds)
    {
        // Mono at 44100 Hz: 0.5 s gives 22050 samples, and the int cast drops any fraction.
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }
}
