/*
 * Checks the hub's idol. Paying energy grows the idol and the player. Enough offerings open
 * Portal2 and save it in PlayerPrefs, and the saved flag survives a reboot until Reset. The return
 * portal from Level1 places the player only once, and selecting objects prints their gizmos to the
 * console. The constructor caches the player and its EnergyStorage from a fresh hub.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using Xunit;

// The idol's offerings, portals and saved progress, the return to the hub, and the editor gizmos.
public class IdolTests
{
    readonly GameObject player;
    readonly EnergyStorage energy;

    public IdolTests()
    {
        Play.ToHub();
        player = GameObject.FindGameObjectWithTag("Player");
        energy = player.GetComponent<EnergyStorage>();
    }

    [Fact]
    public void OfferingsNearTheIdolPayGrowAndOpenTheStagePortal()
    {
        var idol = Play.Get<IdolGrowth>("Idol");
        energy.energy = 10;
        Assert.Null(GameObject.Find("Prompt"));
        Program.Command("W 15");
        // Walking up brings the player near the idol; the prompt ends with energy over maximum and
        // the cost, here 10/20 and 10.
        Assert.EndsWith("Энергия: 10/20 нужно 10", Play.Get<TextMeshProUGUI>("Prompt").text);
        Program.Command("E");
        // One offering spends all 10 energy, raises the maximum to 25 and damage to 2, makes the
        // next cost 15 and scales the idol to 1.15.
        Assert.Equal((0, 25, 2, 15), (energy.energy, energy.maxEnergy, player.GetComponent<PlayerAttack>().damage, idol.currentCost));
        Assert.Equal(Vector3.one * 1.15f, idol.transform.localScale);
        Program.Command("E");
        // A second press with 0 energy, below the cost of 15, changes nothing.
        Assert.Equal((0, 25, 15), (energy.energy, energy.maxEnergy, idol.currentCost));

        Assert.Null(GameObject.Find("Portal2"));
        energy.energy = 15;
        Program.Command("E");
        energy.energy = 20;
        Program.Command("E");
        // Two more paid offerings open Portal2, store Spawn_Portal2 as 1, and leave the cost at
        // 10.
        Assert.NotNull(GameObject.Find("Portal2"));
        Assert.Equal(1, PlayerPrefs.GetInt("Spawn_Portal2"));
        Assert.Equal(10, idol.currentCost);
        Program.Command("S 20");
        Assert.Null(GameObject.Find("Prompt"));
        // A second SacrificePrompt on the player's spot, pointing at the same idol, shows the
        // prompt again after one frame. Nearness is therefore measured from the object that
        // carries the component.
        new GameObject("Idol2") { transform = { position = player.transform.position } }.AddComponent<SacrificePrompt>().idolGrowth = idol;
        Program.Command("");
        Assert.NotNull(GameObject.Find("Prompt"));
    }

    [Fact]
    public void SavedPortalShowsAfterARestartUntilResetAndLeadsToItsScene()
    {
        Assert.Null(GameObject.Find("Portal2"));
        Assert.NotNull(GameObject.Find("Portal1"));
        Assert.Equal(0, PlayerPrefs.GetInt("Spawn_Portal1"));
        PlayerPrefs.SetInt("Spawn_Portal2", 1);
        PlayerPrefs.Save();

        // Boot restarts without clearing PlayerPrefs, so the saved flag makes Portal2 appear, and
        // walking left into it loads Level1.
        Program.Boot();
        Program.Command("press Start");
        Program.Command("");
        Assert.NotNull(GameObject.Find("Portal2"));
        Program.Command("A 50");
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);

        Program.Boot();
        // Reset in the menu clears the flag, so after the next start Portal2 stays hidden.
        Program.Command("press Reset");
        Program.Command("press Start");
        Program.Command("");
        Assert.Null(GameObject.Find("Portal2"));
    }

    [Fact]
    public void ReturnPortalBringsThePlayerToItsPointOnce()
    {
        Program.Command("D 50");
        Program.Command("");
        // Standing at (0,-7) in Level1 returns to the hub. The player lands at the saved point
        // (3,-4), ShouldTeleport drops back to 0 and ReturnPosX stays 3.
        player.transform.position = new Vector3(0, -7, 0);
        Program.Command("2");
        Assert.Equal("Spawn", SceneManager.GetActiveScene().name);
        Assert.Equal(new Vector3(3, -4, 0), player.transform.position);
        Assert.Equal(0, PlayerPrefs.GetInt("ShouldTeleport"));
        Assert.Equal(3f, PlayerPrefs.GetFloat("ReturnPosX"));

        // Loading the hub again with ShouldTeleport at 0 leaves the player at the spawn point
        // (0,-2), so the teleport happens once.
        SceneManager.LoadScene("Spawn");
        Program.Command("2");
        Assert.Equal(new Vector3(0, -2, 0), player.transform.position);
    }

    [Fact]
    public void SelectedObjectsDrawTheirGizmos()
    {
        Assert.Contains("radius 2", Play.Output(() => Program.Command("select Main Camera")));
        string drawn = Play.Output(() => Program.Command("select Player"));
        Assert.Contains("wire sphere at (0.00, -2.00, 0.00), radius 2", drawn);
        // Selecting the player prints three non-empty lines, one of them its radius 2 wire sphere
        // at the spawn point.
        Assert.Equal(3, drawn.Split('\n', System.StringSplitOptions.RemoveEmptyEntries).Length);
        Program.Command("D 50");
        Object.Instantiate(Play.Get<EnemySpawner>("EnemySpawner").enemyPrefab, Vector3.one, Quaternion.identity);
        Assert.Contains("radius 1.5", Play.Output(() => Program.Command("select Enemy(Clone)")));
        Application.Quit();
        // After Application.Quit, selecting the player prints a single line.
        Assert.Single(Play.Output(() => Program.Command("select Player")).Split('\n', System.StringSplitOptions.RemoveEmptyEntries));
    }
}
