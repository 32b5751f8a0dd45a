/*
 * Tests the launch and the global services one at a time. Launch loads the director scene through
 * a hook that builds it against a local AnalyticsServer, then steps five frames. The other tests
 * build one component on an inactive object, set its private fields through FirstScene.Set, and
 * activate it. StepUntil polls a condition, stepping between checks, and returns the final result
 * so the tests can assert it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using EngineStandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : GameTest
{
    readonly AnalyticsServer server = new AnalyticsServer();

    public override void Dispose()
    {
        server.Dispose();
        // Resets the static loading-scene callback that the launch may have set.
        GenericSceneInitializer<LoadingSceneInitializer, ILoadingSceneDirector, LoadingSceneManager>.OnEnter = a => { };
        base.Dispose();
    }

    // Loads the first scene as Unity does at launch; the start builds it.
    void Launch()
    {
        Host.SceneLoading = (scene, mode) =>
        {
            if (scene == SceneNames.SCENES_DIRECTOR_SCENE)
            {
                FirstScene.Build(server.BaseUrl);
            }
        };
        SceneManager.LoadScene(SceneNames.SCENES_DIRECTOR_SCENE);
        Host.Step(5);
    }

    static bool StepUntil(Func<bool> done)
    {
        // At most 500 rounds of a 10 ms sleep plus a step, so the wait is bounded at roughly five
        // seconds of sleep.
        for (int i = 0; i < 500 && !done(); i++)
        {
            Thread.Sleep(10);
            Host.Step();
        }
        return done();
    }

    [Fact]
    public void StartWakesTheGlobalsSignsInAndAsksForTheLoadingScene()
    {
        Launch();
        Assert.All(FirstScene.Globals, t => Assert.True(FirstScene.IsAwake(t), t.Name));
        Assert.True(Social.localUser.authenticated);
        Assert.Equal(new[] { SceneNames.SCENES_DIRECTOR_SCENE, "LoadingScene" }, Host.LoadedScenes);
    }

    [Fact]
    public void NetworkCheckerReportsOnlineAgainstTheLocalServerAndOfflineWhenNothingAnswers()
    {
        var go = new GameObject("NetworkChecker");
        go.SetActive(false);
        var checker = go.AddComponent<NetworkChecker>();
        // The check URL is set while the object is inactive, so the first check goes to the local
        // server, and exactly one request is counted.
        FirstScene.Set(checker, "m_checkUrl", server.BaseUrl);
        go.SetActive(true);
        Assert.True(StepUntil(() => checker.p_isConnectedToInternet));
        Assert.Equal(1, server.Requests);

        // After the server stops, the state stays online through 119 s and turns offline only
        // after 2 more seconds.
        server.Stop();
        Host.RunSeconds(119);
        Assert.True(checker.p_isConnectedToInternet);
        Host.RunSeconds(2);
        Assert.True(StepUntil(() => !checker.p_isConnectedToInternet));
    }

    /// <summary>
    /// A scene coroutine that finishes after one second of game time and then sets done.
    /// </summary>
    class Wait : ISceneCor
    {
        public bool done;

        public IEnumerator Worker()
        {
            yield return new WaitForSeconds(1f);
            done = true;
        }
    }

    [Fact]
    public void SceneLoaderIgnoresAnotherLoadWhileOneRuns()
    {
        var loader = new GameObject("SceneLoader").AddComponent<SceneLoader>();
        UnityEngine.Object.DontDestroyOnLoad(loader.gameObject);
        // A load started with a 0.5 s delay blocks the load of B, so only A is loaded.
        loader.LoadScene("A", false, 0.5f);
        loader.LoadScene("B");
        Host.RunSeconds(1f);
        Assert.Equal(new[] { "A" }, Host.LoadedScenes);

        var cor = new Wait();
        // C waits for the coroutine, and D is ignored in the meantime. Loading ends once the
        // coroutine finishes.
        loader.LoadScene("C", false, cor);
        Host.RunSeconds(0.5f);
        loader.LoadScene("D");
        Assert.True(loader.p_isSceneLoadingNow);
        Host.RunSeconds(1f);
        Assert.True(cor.done);
        Assert.False(loader.p_isSceneLoadingNow);
        Assert.Equal(new[] { "C" }, Host.LoadedScenes);
    }

    [Fact]
    public void GlobalFaderRunsItsStepsInOrderTheMiddleOneWhileCovered()
    {
        var go = new GameObject("GlobalFader");
        go.SetActive(false);
        var fader = go.AddComponent<GlobalFader>();
        var group = go.AddComponent<CanvasGroup>();
        group.alpha = 0f;
        FirstScene.Set(fader, "fadeGroup", group);
        go.SetActive(true);

        var steps = new List<string>();
        // Each step records the fader's flag and the group's alpha at the moment it runs.
        Action step(string name) => () => steps.Add(name + " " + fader.Fading + " " + group.alpha);
        fader.Fade(step("before"), step("middle"), step("after"));
        Host.RunSeconds(0.2f);
        // After 0.2 s only "before" has run, with alpha still 0.
        Assert.Equal(new[] { "before True 0" }, steps);
        Host.RunSeconds(1f);
        // "middle" runs with the screen fully covered at alpha 1, and "after" runs once Fading has
        // cleared and alpha is back to 0.
        Assert.Equal(new[] { "before True 0", "middle True 1", "after False 0" }, steps);
    }

    [Fact]
    public void MuteSilencesMusicAndSoundsUntilUnMute()
    {
        var go = new GameObject("SoundManager");
        go.SetActive(false);
        var sound = go.AddComponent<SoundManager>();
        AudioClip click = AudioClip.Create("click", 100, 1, 44100, false);
        FirstScene.Set(sound, "musicClip", AudioClip.Create("music", 44100, 1, 44100, false));
        FirstScene.Set(sound, "sounds", new List<SoundManager.Sound> { new SoundManager.Sound { type = SoundType.ButtonClick, clip = click } });
        go.SetActive(true);
        // The indices assume the SoundManager adds two AudioSources on waking: music first,
        // effects second. AudioHost.Played lists the clips played on the second.
        AudioSource[] sources = go.GetComponents<AudioSource>();
        AudioSource music = sources[0];
        List<AudioClip> effects = AudioHost.Played(sources[1]);

        sound.PlayMusicBG();
        sound.PlayButtonClick();
        Assert.True(music.isPlaying && !music.mute);
        Assert.Equal(new[] { click }, effects);

        // Mute sets music.mute and drops the click instead of playing it. After UnMute the click
        // plays again, bringing the list to two.
        sound.Mute();
        sound.PlayButtonClick();
        Assert.True(music.mute);
        Assert.Single(effects);
        sound.UnMute();
        sound.PlayButtonClick();
        Assert.False(music.mute);
        Assert.Equal(2, effects.Count);
    }
}
