/*
 * Checks the launch flow against saved data. A PlayerPrefs value is saved, the program restarts,
 * and the launch page runs with a 30-second clip. At 3 seconds the listener is muted, the clip
 * plays, the studio module is set and no loading screen exists. At 5 seconds a loading screen
 * exists. At 10 seconds the Home scene is loaded with the home module and no errors.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LaunchTests : GameTest
{
    [Fact]
    public void LaunchLoadsSavedDataPlaysMusicAndArrivesHome()
    {
        PlayerPrefs.SetInt("r7c417ew5f26a1b6fgd458s2a1df5as6d5f454rv", 0);
        PlayerPrefs.Save();
        // Restarting here makes the value come back as saved data, not as in-memory state.
        Restart();
        Scenes.RegisterSceneLoading();
        Scenes.MainCamera();
        LanchPageViewController launch = new GameObject("LanchPage").AddComponent<LanchPageViewController>();
        launch.bgMusic = Scenes.Clip("bg", 30f);

        Run(3f);
        Assert.Equal(0f, AudioListener.volume);
        Assert.Contains(AudioManager.Instance.GetComponents<AudioSource>(), s => s.clip == launch.bgMusic && s.isPlaying);
        Assert.Equal("comb1.0_studio", ModuleManager.Instance.currentModule);
        Assert.Null(SceneLoading2.current);

        Run(2f);
        Assert.NotNull(SceneLoading2.current);
        Run(5f);
        Assert.Equal("Home", ActiveScene);
        Assert.Null(SceneLoading2.current);
        Assert.Equal("comb1.0_home", ModuleManager.Instance.currentModule);
        AssertNoErrors();
    }
}
