/*
 * Checks the hub through the same text commands a player would send. Each test starts from a fresh
 * game with cleared PlayerPrefs, because xUnit builds a new instance per test. Each test also
 * finds the tagged player once, then runs frames with Program.Command. The tests assert on
 * positions, camera placement, ground tiles, HUD widgets and which objects survive a change of
 * scene.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using TMPro;
using Xunit;

// The hub's jobs: moving, camera, ground, HUD, and what is carried across scenes.
public class HubTests
{
    /// <summary>
    /// Found once by tag; later asserts compare references against it to prove the same object
    /// survives scene loads.
    /// </summary>
    readonly GameObject player;

    public HubTests()
    {
        Play.ToHub();
        player = GameObject.FindGameObjectWithTag("Player");
    }

    [Fact]
    public void PlayerStartsAtTheSpawnPointAndMovesAtMoveSpeed()
    {
        Assert.Equal(new Vector3(0, -2, 0), player.transform.position);
        // Input read in Update moves the body in the next frame's physics step.
        Program.Command("A 50");
        Program.Command("");
        // Holding A moves the player from the spawn x of 0 to exactly -5.
        Assert.Equal(-5f, player.transform.position.x, 3);
        Program.Command("W A 50");
        Program.Command("");
        // With W and A held together the distance covered is still 5, not more, so combined input
        // is normalised rather than summed per axis.
        Assert.Equal(5f, Vector3.Distance(new Vector3(-5, -2, 0), player.transform.position), 3);
    }

    [Fact]
    public void CameraStaysInTheDeadZoneAndTrailsAtItsEdge()
    {
        var camera = GameObject.Find("Main Camera").transform;
        Program.Command("W 10");
        // A short walk up leaves the camera at its resting point, so the player is still inside
        // the dead zone.
        Assert.Equal(new Vector3(0, 0, -10), camera.position);
        Program.Command("W 40");
        Program.Command("");
        Assert.Equal(0f, camera.position.x, 3);
        // After a longer walk the camera trails the player by 2 units vertically, the dead zone's
        // edge, while x stays 0 and z stays -10.
        Assert.Equal(player.transform.position.y - 2, camera.position.y, 3);
        Assert.Equal(-10f, camera.position.z);
    }

    [Fact]
    public void CameraWaitsForAPlayer()
    {
        // Loading the hub again adds a second tagged player beside the carried one; the test takes
        // the second search result as that copy.
        SceneManager.LoadScene(1);
        Program.Command("");
        var newPlayer = GameObject.FindGameObjectsWithTag("Player")[1];
        player.SetActive(false);
        newPlayer.SetActive(false);
        // With both players inactive the camera has nothing to follow and keeps its position.
        Program.Command("5");
        var camera = GameObject.Find("Main Camera").transform;
        Assert.Equal(new Vector3(0, 0, -10), camera.position);
        player.transform.position = new Vector3(0, 5, 0);
        player.SetActive(true);
        Program.Command("2");
        // Once the old player is active again at y 5, the camera settles at y 3, again 2 units
        // behind.
        Assert.Equal(new Vector3(0, 3, -10), camera.position);
    }

    [Fact]
    public void GroundGrowsOnlyWhenThePlayerEntersANewCell()
    {
        var ground = Play.Get<Tilemap>("Ground");
        // The starting ground is an 11 by 11 square, x -5 to 5 and y -7 to 3, 121 tiles, the same
        // cells that Cells() yields.
        Assert.Equal("Tilemap 121 tiles", ground.ToString());
        Assert.True(ground.HasTile(new Vector3Int(-5, -7, 0)) && ground.HasTile(new Vector3Int(5, 3, 0)));
        var first = Cells().Select(ground.GetTile).ToList();
        // A short move right stays inside the current cell and adds nothing.
        Program.Command("D 4");
        Assert.Equal("Tilemap 121 tiles", ground.ToString());
        Program.Command("D 12");
        // A longer move enters a new cell and adds one column of 11 tiles, 121 to 132, including x
        // 6 at the player's row y -2.
        Assert.Equal("Tilemap 132 tiles", ground.ToString());
        Assert.True(ground.HasTile(new Vector3Int(6, -2, 0)));
        // Cells placed earlier keep the same tile assets, so growing never redraws them.
        Assert.Equal(first, Cells().Select(ground.GetTile));
    }

    static IEnumerable<Vector3Int> Cells() =>
        Enumerable.Range(-5, 11).SelectMany(x => Enumerable.Range(-7, 11).Select(y => new Vector3Int(x, y, 0)));

    [Fact]
    public void HudFollowsHealthAndEnergy()
    {
        // Health goes from 3 to 2, and energy is set to 25 of a raised maximum of 30; the HUD must
        // show both after two frames.
        player.GetComponent<Health>().TakeDamage(1);
        var energy = player.GetComponent<EnergyStorage>();
        energy.maxEnergy = 30;
        energy.Add(25);
        Program.Command("2");
        Assert.Equal((2f, 3f), (Play.Get<Slider>("HealthBar").value, Play.Get<Slider>("HealthBar").maxValue));
        Assert.Equal((25f, 30f), (Play.Get<Slider>("EnergyBar").value, Play.Get<Slider>("EnergyBar").maxValue));
        Assert.Equal("25/30", Play.Get<TextMeshProUGUI>("EnergyText").text);
        player.GetComponent<Health>().TakeDamage(2);
        Program.Command("2");
        // After the remaining 2 points of damage, pressing Start begins again. The HUD then shows
        // full health and 0/20 energy, so the raised maximum is not kept.
        Program.Command("press Start");
        Program.Command("2");
        Assert.Equal(3f, Play.Get<Slider>("HealthBar").value);
        Assert.Equal("0/20", Play.Get<TextMeshProUGUI>("EnergyText").text);
    }

    [Fact]
    public void OnePlayerAndOneHudGoToLevel1AndBack()
    {
        var hud = GameObject.FindGameObjectWithTag("PersistentUI");
        player.GetComponent<EnergyStorage>().energy = 7;
        player.GetComponent<PlayerAttack>().damage = 4;
        // Walking right into Portal1 loads Level1 with the same player and HUD objects, not
        // copies.
        Program.Command("D 50");
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.Same(player, GameObject.FindGameObjectWithTag("Player"));
        Assert.Same(hud, GameObject.FindGameObjectWithTag("PersistentUI"));
        // Standing at (0,-8) in Level1 leads back to the hub. There must still be one player, one
        // HUD and one camera, and energy and damage set before leaving must be kept.
        player.transform.position = new Vector3(0, -8, 0);
        Program.Command("2");
        Assert.Equal("Spawn", SceneManager.GetActiveScene().name);
        Assert.Same(player, Assert.Single(GameObject.FindGameObjectsWithTag("Player")));
        Assert.Same(hud, Assert.Single(GameObject.FindGameObjectsWithTag("PersistentUI")));
        Assert.Single(GameObject.FindGameObjectsWithTag("MainCamera"));
        Assert.Equal((7, 4), (player.GetComponent<EnergyStorage>().energy, player.GetComponent<PlayerAttack>().damage));
    }
}
