using System.Linq;
using System.Reflection;
using FMODUnity;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests that play more than one session (TestEngine.NewSession models a restart).
/// </summary>
public abstract class SessionTest : TestEngine
{
    /// <summary>Quits and starts the host again in the same folder.</summary>
    protected void Restart()
    {
        NewSession();
        StartScene();
    }

    protected static string[] Times(int count, string line) => Enumerable.Repeat(line, count).ToArray();

    /// <summary>From the splash screen to the options page, with its first row selected.</summary>
    protected void OpenOptions() => Play("press confirm", "press down", "press confirm");

    /// <summary>From the main menu with Options selected into a new game.</summary>
    protected void BeginFromMainMenu() => Play("press up", "press confirm", "press confirm", "frames 2");

    protected static float BusVolume(string path)
    {
        RuntimeManager.GetBus(path).getVolume(out float volume, out _);
        return volume;
    }
}

public class SettingsTests : SessionTest
{
    [Fact]
    public void RunToggleChosenInOptionsStaysInForceAfterRestart()
    {
        StartScene();
        OpenOptions();
        Play(Times(6, "press down"));
        Play("press right", "press back");
        Restart();
        // A second wardrobe leaves the first, with its settings, the instance.
        new GameObject("Wardrobe").AddComponent<SettingsWardrobe>();
        Play("press confirm");
        BeginFromMainMenu();
        Play("press run", "stick 0 1", "frames 20");

        Assert.True(scene.goose.isRunning);
    }

    [Fact]
    public void OptionRowsCycleWithArrowKeysOrClicksAndApplyAtOnce()
    {
        StartScene();
        OpenOptions();
        Play(Times(3, "press down"));
        Play("press left");
        var languageRow = scene.mainMenuBase.optionsMenu.GetComponentsInChildren<SettingUI>().First(r => r.labelText.text == "Language");
        languageRow.GetComponentsInChildren<MouseableButton>().First(b => b.name.StartsWith("RightArrow")).Click();

        Assert.Equal(0.9f, BusVolume("Bus:/sfx"), 3);
        Assert.Equal(LocalizationLanguage.French, SettingsWardrobe.LanguagePreference);
        Assert.Contains(scene.mainMenuBase.optionsMenu.GetComponentsInChildren<LocalizedText>(), t => t.text == "Retour");
        LocalizationManager.language = LocalizationLanguage.English;
    }

    [Fact]
    public void RightAtTheLastValueOfAnUnwrappedRowNeitherChangesNorSaves()
    {
        StartScene();
        OpenOptions();
        Play("press right");
        Assert.Equal(0, CountLines("Saving setting"));
        Assert.True(Screen.fullScreen);

        Play("press left");
        Assert.Equal(1, CountLines("Saving setting SETTING_FULLSCREEN"));
        Assert.False(Screen.fullScreen);
        Assert.Equal(0, PlayerPrefs.GetInt("SETTING_FULLSCREEN", 1));
    }

    [Fact]
    public void StoredValuesOutOfRangeFallBackToTheDefaultsAndFillTheOptions()
    {
        PlayerPrefs.SetInt("SETTING_RESOLUTION", 7);
        PlayerPrefs.SetInt("SETTING_LANGUAGE", 9);
        // A quality past the list is kept; its row shows the last option.
        PlayerPrefs.SetInt("SETTING_QUALITY", 9);
        Screen.SetResolution(1280, 720, true);
        LocalizationManager.language = LocalizationLanguage.German;
        StartScene();

        Assert.Equal(1920, Screen.width);
        Assert.Equal(LocalizationLanguage.English, LocalizationManager.language);
        Assert.Equal(1f, BusVolume("Bus:/music"));
        OpenOptions();
        Assert.DoesNotContain(scene.mainMenuBase.optionsMenu.GetComponentsInChildren<LocalizedText>(), t => t.text == "UNSET");
        Assert.Contains(scene.mainMenuBase.optionsMenu.GetComponentsInChildren<LocalizedText>(), t => t.text == "Ultra");
    }
}
