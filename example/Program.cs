// The host's part: what Unity does for the game's first scene. It builds the launch scene and the
// loading-screen prefab that the scene switch instantiates, then runs the engine loop.
using System;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture) : 10f;

        Resources.RegisterPrefab("DUG1001/SceneLoading2", BuildSceneLoading());

        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        new GameObject("LanchPage").AddComponent<LanchPageViewController>();

        EngineLoop.Run(seconds);
        Debug.Log("[Example] " + seconds + " s of game time run; scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    /// <summary>The loading screen's prefab tree, as SceneLoading2 looks it up.</summary>
    static GameObject BuildSceneLoading()
    {
        GameObject root = new GameObject("SceneLoading2");
        root.SetActive(false);
        SceneLoading2 loading = root.AddComponent<SceneLoading2>();
        loading.group = root.AddComponent<CanvasGroup>();
        GameObject content = new GameObject("loadingContent");
        content.transform.SetParent(root.transform, false);
        loading.loadingContent = content.transform;
        GameObject model = new GameObject("model");
        model.transform.SetParent(content.transform, false);
        loading._skeModel = model.AddComponent<SkeletonGraphic>();
        GameObject cover = new GameObject("AdCover");
        cover.transform.SetParent(root.transform, false);
        cover.AddComponent<Image>();
        root.SetActive(true);
        return root;
    }
}
