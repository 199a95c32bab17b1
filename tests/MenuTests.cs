/*
 * Checks the menu's Start, Reset and Quit buttons and their colours. Each test boots a fresh game
 * and deletes PlayerPrefs first.
 */
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The menu scene's jobs, played through the example as a player would.
public class MenuTests
{
    public MenuTests()
    {
        Program.Boot();
        PlayerPrefs.DeleteAll();
    }

    [Fact]
    public void StartLoadsTheHub()
    {
        Program.Command("press Start");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("Spawn", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ResetWipesSavedProgressAndSaysSo()
    {
        PlayerPrefs.SetInt("Spawn_Portal2", 1);
        PlayerPrefs.Save();
        Program.Command("press Reset");
        Assert.Equal(0, PlayerPrefs.GetInt("Spawn_Portal2"));
        // Reset also saves, so the key is gone from the PlayerPrefs.txt file as well as from
        // memory, and the menu shows the reset message.
        Assert.DoesNotContain("Spawn_Portal2", File.ReadAllText("PlayerPrefs.txt"));
        Assert.Equal("Прогресс сброшен!", GameObject.Find("ResetText").GetComponent<TextMeshProUGUI>().text);

        GameObject.Find("ResetText").SetActive(false);
        PlayerPrefs.SetInt("ShouldTeleport", 1);
        // With the message hidden, a second press still clears ShouldTeleport, a key other than
        // the portal flag.
        Program.Command("press Reset");
        Assert.Equal(0, PlayerPrefs.GetInt("ShouldTeleport"));
    }

    [Fact]
    public void QuitEndsTheGame()
    {
        string output = Play.Output(() => Program.Run(new StringReader("press Quit\nshow\n")));
        Assert.False(Application.isPlaying);
        // After Quit the game stops playing and the following show command prints no scene.
        Assert.DoesNotContain("Scene Menu", output);
    }

    [Fact]
    public void ButtonsAreColoured()
    {
        Assert.Equal(new Color(0.2f, 0.8f, 0.2f), Colors("Start").normalColor);
        Assert.Equal(new Color(0.3f, 0.9f, 0.3f), Colors("Start").highlightedColor);
        Assert.Equal(new Color(0.9f, 0.7f, 0.2f), Colors("Reset").normalColor);
        Assert.Equal(new Color(1f, 0.8f, 0.3f), Colors("Reset").highlightedColor);
        Assert.Equal(new Color(0.9f, 0.2f, 0.2f), Colors("Quit").normalColor);
        Assert.Equal(new Color(1f, 0.3f, 0.3f), Colors("Quit").highlightedColor);
    }

    static ColorBlock Colors(string button) => GameObject.Find(button).GetComponent<Button>().colors;
}
