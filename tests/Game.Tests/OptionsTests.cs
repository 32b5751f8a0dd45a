/*
 * Tests the start scene's options panel, language choice, TV focus handling and the debug reset
 * panel by building each scene by hand and driving it through the calls a player's clicks would
 * make. Options builds the panel hierarchy inside an inactive scene and fills private fields by
 * name through Set, so the components find a complete layout once the test activates the scene.
 * Toggle and Ticked create and read each toggle's tick and X children. Each test then activates
 * the scene, clicks and steps the host loop. It then checks the stored device settings, the sound,
 * the localized texts, the navigation focus or the saved progress.
 */
using System.Collections.Generic;
using System.Linq;
using EngineStandIn;
using FriendClassesOnlyForPrefsDataFacade;
using I2.Loc;
using JalvoVio;
using MenuNavigation;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static StoreWorld;

/// <summary>
/// The start scene's options panel (toggles, language) and the debug panel.
/// </summary>
public class OptionsTests : GameTest
{
    // The options panel as the start scene holds it: the three toggles and the language buttons.
    static OptionsController Options(GameObject scene, out GameObject panel)
    {
        GameObject root = Child(scene, "Options");
        panel = Child(root, "Panel");
        // The panel starts hidden so the tests can check that opening the options is what shows
        // it.
        panel.SetActive(false);
        var options = root.AddComponent<OptionsController>();
        // Order matters: the tests' expected tick arrays read as music, SFX, haptic, so { true,
        // false, true } means music on, SFX off, haptic on.
        var toggles = new List<GUI_OptionsToggle> { Toggle<GUI_MusicToggle>(panel), Toggle<GUI_SFXToggle>(panel), Toggle<GUI_HapticToggle>(panel) };
        var buttons = new List<SetLanguageButton>();
        foreach (AvailableLanguages lang in new[] { AvailableLanguages.EnglishUS, AvailableLanguages.Japanese, AvailableLanguages.Korean })
        {
            var img = Add<Image>(panel, lang + "Image");
            // Buttons sit 100 units apart at x = 0, 100 and 200, and the selection marker's x
            // follows the chosen button; Japanese, the second, gives x 100.
            img.rectTransform.anchoredPosition = new Vector2(buttons.Count * 100, 10);
            buttons.Add(Add<SetLanguageButton>(panel, lang.ToString(), ("options", options), ("img", img), ("lang", lang)));
        }
        Add<GUI_LanguagePanel>(panel, "Languages", ("langButtons", buttons), ("selection", Child(panel, "Selection").AddComponent<RectTransform>()));
        // Every reference is filled before the test activates the scene, so the components start
        // with the whole layout in place.
        return Set(options, ("panel", panel), ("toggles", toggles));
    }

    static T Toggle<T>(GameObject panel) where T : GUI_OptionsToggle
    {
        GameObject go = Child(panel, typeof(T).Name);
        return Set(go.AddComponent<T>(), ("tickObject", Child(go, "Tick")), ("xObject", Child(go, "X")),
            ("imagesToRecolor", new List<Image>()), ("textsToRecolor", new List<Text>()));
    }

    /// <summary>
    /// A toggle counts as on only when its tick shows and its X is hidden; any other mix reads as
    /// off.
    /// </summary>
    static bool Ticked(GUI_OptionsToggle toggle) => ((GameObject)Get(toggle, "tickObject")).activeSelf && !((GameObject)Get(toggle, "xObject")).activeSelf;

    /// <summary>
    /// Generic so the TV test can start the TV variant of the scene manager against the same
    /// options panel.
    /// </summary>
    static T Start<T>(GameObject scene, OptionsController options) where T : StartSceneManager
    {
        return Set(scene.AddComponent<T>(), ("optionsController", options));
    }

    [Fact]
    public void OptionsOpenWithTheStoredValuesAndTheTogglesDriveTheSettingsAndTheSound()
    {
        AudioClip click = AudioClip.Create("click", 100, 1, 44100, false);
        var sound = Global<SoundManager>(("musicClip", AudioClip.Create("music", 44100, 1, 44100, false)),
            ("sounds", new List<SoundManager.Sound> { new SoundManager.Sound { type = SoundType.ButtonClick, clip = click } }));
        AudioSource music = sound.GetComponents<AudioSource>()[0];
        List<AudioClip> effects = AudioHost.Played(sound.GetComponents<AudioSource>()[1]);
        sound.PlayMusicBG();
        // SFX is stored off before the scene starts, so the panel must open with only SFX
        // unticked.
        DeviceStoredData.SFX = false;
        GameObject scene = Inactive("StartScene");
        OptionsController options = Options(scene, out GameObject panel);
        var start = Start<StartSceneManager>(scene, options);
        scene.SetActive(true);
        var toggles = (List<GUI_OptionsToggle>)Get(options, "toggles");

        start.OnOptionsButtonClicked();
        Assert.True(panel.activeSelf);
        Assert.Equal(new[] { true, false, true }, toggles.Select(Ticked));

        // One click on each toggle flips all three; the host step lets the changes apply before
        // the stored values and the music source are checked.
        toggles.ForEach(t => t.OnButtonClicked());
        Host.Step();
        Assert.Equal(new[] { false, true, false }, toggles.Select(Ticked));
        Assert.False(DeviceStoredData.Music);
        Assert.True(DeviceStoredData.SFX);
        Assert.False(DeviceStoredData.IOSHaptic);
        // Music off leaves the background source playing but muted.
        Assert.True(music.isPlaying && music.mute);
        sound.PlayButtonClick();
        // With SFX now on, a button click plays exactly the registered click clip on the second
        // audio source.
        Assert.Equal(new[] { click }, effects);

        // Music goes back on and SFX off again, so the next click adds nothing and the list still
        // holds one clip.
        toggles[0].OnButtonClicked();
        toggles[1].OnButtonClicked();
        Host.Step();
        Assert.False(music.mute);
        sound.PlayButtonClick();
        Assert.Single(effects);
    }

    [Fact]
    public void ChosenLanguageRetranslatesTheListeningTextsAndMovesTheSelection()
    {
        Global<GoogleTagManagerPlugin>();
        Global<ComboLevelsExperiment>();
        GameObject scene = Inactive("StartScene");
        OptionsController options = Options(scene, out GameObject panel);
        var header = Add<GUI_BundlePackHeader>(scene, "Header", ("titleText", Add<Text>(scene, "Title")), ("subTitleText", Add<Text>(scene, "SubTitle")));
        scene.SetActive(true);
        header.SetBundlePackInfo(0);
        Text title = (Text)Get(header, "titleText");
        // Pack 0's title in the starting language, read before any language change.
        Assert.Equal("Classic", title.text);

        options.Show();
        // Three steps give the language panel time to place the selection on the current language,
        // the first button at x 0.
        Host.Step(3);
        var buttons = panel.GetComponentsInChildren<SetLanguageButton>();
        var selection = (RectTransform)Get(panel.GetComponentInChildren<GUI_LanguagePanel>(), "selection");
        Assert.Equal(new Vector2(0, 12), selection.anchoredPosition);

        buttons.First(b => b.Lang == AvailableLanguages.Japanese).OnButtonClicked();

        Assert.Equal("Japanese", LocalizationManager.CurrentLanguage);
        Assert.Equal(AvailableLanguages.Japanese, LocHelper.GetCurrentLanguage());
        // SetBundlePackInfo is not called again, so the header must update its text by itself when
        // the language changes.
        Assert.Equal("クラシック", title.text);
        Assert.Equal(new Vector2(100, 12), selection.anchoredPosition);
        // The chosen button is fully opaque and the others drop to half alpha.
        Assert.Equal(new[] { 0.5f, 1f, 0.5f }, buttons.Select(b => ((Image)Get(b, "img")).color.a));
    }

    [Fact]
    public void OnTvTheOptionsTakeTheFocusAndMenuClosesThemGivingItBackToTheOptionsButton()
    {
        Host.SetScreen(1920, 1080);
        Global<AppleRemoteController>();
        Global<NavigationController>();
        Global<BackButtonSupport_TV>();
        GameObject scene = Inactive("StartScene_TV");
        OptionsController options = Options(scene, out GameObject panel);
        Add<ClickableElement>(panel, "Close");
        var navigation = Add<StartSceneNavigationController>(scene, "Navigation", ("iapStoreButton", Add<ClickableElement>(scene, "Store")),
            ("optionsButton", Add<ClickableElement>(scene, "OptionsButton")), ("playButton", Add<ClickableElement>(scene, "Play")));
        var start = Start<StartSceneManager_TV>(scene, options);
        scene.SetActive(true);
        navigation.OnEnterToScene();
        // The finally block undoes OnEnterToScene even when an assertion fails, so navigation
        // state does not carry into other tests.
        try
        {
            start.OnOptionsButtonClicked();
            Assert.Equal("Close", NavigationController.Instance.ActiveElement.name);
            // While the options are open, Menu must close them rather than leave to the home
            // screen.
            Assert.False(UnityEngine.Apple.TV.Remote.allowExitToHome);

            Host.PressButton("Menu");
            Host.Step(1);

            Assert.False(panel.activeSelf);
            Assert.Equal("OptionsButton", NavigationController.Instance.ActiveElement.name);
            Assert.True(UnityEngine.Apple.TV.Remote.allowExitToHome);
        }
        finally
        {
            navigation.OnExitFromScene();
        }
    }

    [Fact]
    public void DebugResetClearsProgressLocallyAndInTheCloudAndUnlockOpensEveryLevel()
    {
        Progress();
        PrefsDataFacade prefs = PrefsDataFacade.Instance;
        Global<RankingCloudAdapter>();
        Social.localUser.Authenticate(ok => { });
        var debug = Global<ResetCloudAndLocalData>();
        // Hints are read before five more are added; the reset must bring the count back to this
        // value.
        int hints = prefs.GetHintsCount();
        prefs.UnlockLevel(0, 1, 0, new List<Vector2> { Vector2.zero });
        prefs.AddHints(5);

        debug.OnButtonClick();
        Host.Step(3);

        Assert.False(prefs.IsLevelCompleted(0, 1, 0));
        Assert.Equal(hints, prefs.GetHintsCount());
        Assert.Equal(0, prefs.UnlockedLevelsCount());
        // The cloud save is a base64 string of a serialized object array whose element 1 holds the
        // bundle data, which must be empty after the reset.
        string data = RankingCloudHelpers.Base64Decode(SavedGamesHost.Get("SaveGame").stringData);
        Assert.Empty((BundleStoredData[])CommonMethods.DeserializeFromBytes<object[]>(CommonMethods.StringToBytes(data))[1]);

        debug.UnlockLevels();

        // UnlockLevels must complete every pack listed in the bundle pack database.
        Assert.All(Enumerable.Range(0, DBs.BundlePackInfosDB.BundlePackInfos.Count), p => Assert.True(prefs.IsPackCompleted(p)));
    }
}
