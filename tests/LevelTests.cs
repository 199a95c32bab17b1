/*
 * Checks Level1's combat and flow. Each test reaches Level1 by walking through the hub's Portal1,
 * runs one frame, puts the player at the origin and finds the EnemySpawner. Helpers place enemies
 * from the spawner's prefab, swap the player for a bare tagged object, click at world points and
 * step frames until enough enemies exist. The tests then check health, positions, scales, scene
 * names and spawned objects after set frame counts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Level1's jobs: attack and its effect, enemies, death and reward, waves and the exit portal, player death.
public class LevelTests
{
    readonly GameObject player;
    readonly EnemySpawner spawner;

    public LevelTests()
    {
        Play.ToLevel1();
        Program.Command("");
        player = GameObject.FindGameObjectWithTag("Player");
        // With the player at the origin, enemy positions and click targets read directly as
        // offsets from the player.
        player.transform.position = new Vector3(0, 0, 0);
        spawner = Play.Get<EnemySpawner>("EnemySpawner");
    }

    GameObject Enemy(float x, float y, float speed = 0)
    {
        var enemy = Object.Instantiate(spawner.enemyPrefab, new Vector3(x, y, 0), Quaternion.identity);
        // Speed defaults to 0 so a placed enemy stays put and range and cone checks are not
        // disturbed by movement.
        enemy.GetComponent<EnemyAI>().moveSpeed = speed;
        return enemy;
    }

    // The player is gone at the frame's end, and a new one stands at the origin.
    GameObject ReplacePlayer()
    {
        Object.Destroy(player);
        Program.Command("");
        // The replacement carries only the Player tag and a Health component, so whatever still
        // finds and hurts it must do so by tag.
        var hero = new GameObject("Hero") { tag = "Player" };
        hero.AddComponent<Health>();
        return hero;
    }

    static void ClickAt(float x, float y)
    {
        var camera = Camera.main.transform.position;
        // Click coordinates are taken relative to the camera, so the camera position is subtracted
        // from the world point.
        Program.Command($"click {x - camera.x} {y - camera.y}");
    }

    // A point 1.8 units from the player at that bearing in degrees.
    static (float x, float y) At(float degrees) =>
        (1.8f * System.MathF.Cos(degrees / Mathf.Rad2Deg), 1.8f * System.MathF.Sin(degrees / Mathf.Rad2Deg));

    static int FramesUntilEnemies(int count)
    {
        int frames = 0;
        // Stops after 1000 frames even if the count is never reached, so a test cannot loop
        // forever; the result is the number of frames stepped.
        for (; GameObject.FindGameObjectsWithTag("Enemy").Length < count && frames < 1000; frames++) Program.Command("");
        return frames;
    }

    [Fact]
    public void ClickHurtsOnlyEnemiesInRangeInsideTheCone()
    {
        // The click goes toward +x. Two enemies lie inside the cone, straight ahead and 22 degrees
        // off, and one lies just outside at -23 degrees. One stands behind, and one is at 2.6,
        // beyond reach while 1.8 is within it.
        var ahead = Enemy(1.8f, 0);
        var insideEdge = Enemy(At(22).x, At(22).y);
        var outsideEdge = Enemy(At(-23).x, At(-23).y);
        var behind = Enemy(-1.8f, 0);
        var far = Enemy(2.6f, 0);
        Program.Command("");
        ClickAt(5, 0);
        // Only the two inside the cone drop from 3 to 2; the rest, and the player, keep 3.
        Assert.Equal(2, ahead.GetComponent<Health>().currentHealth);
        Assert.Equal(2, insideEdge.GetComponent<Health>().currentHealth);
        Assert.Equal(3, outsideEdge.GetComponent<Health>().currentHealth);
        Assert.Equal(3, behind.GetComponent<Health>().currentHealth);
        Assert.Equal(3, far.GetComponent<Health>().currentHealth);
        Assert.Equal(3, player.GetComponent<Health>().currentHealth);
    }

    [Fact]
    public void EffectShowsTowardTheCursorUntilItsClipEnds()
    {
        var effect = player.GetComponent<AttackVisual>().attackAnimator.transform;
        ClickAt(3, 3);
        Assert.True(effect.gameObject.activeSelf);
        // The effect sits one unit from the player toward the cursor, (0.7071,0.7071) for a click
        // at (3,3), at scale 2 and turned 45 degrees.
        Assert.Equal(new Vector3(0.7071f, 0.7071f, 0).ToString(), effect.position.ToString());
        Assert.Equal(Vector3.one * 2, effect.localScale);
        Assert.Equal(45f, effect.rotation.eulerAngles.z, 3);
        ClickAt(-3, 3);
        // Clicking up-left flips the x scale to -2 instead of turning to 135 degrees, so the angle
        // stays 45.
        Assert.Equal(new Vector3(-2, 2, 2), effect.localScale);
        Assert.Equal(45f, effect.rotation.eulerAngles.z, 3);
        // The effect is still shown after 13 more frames and hidden after one more, when its clip
        // ends.
        Program.Command("13");
        Assert.True(effect.gameObject.activeSelf);
        Program.Command("");
        Assert.False(effect.gameObject.activeSelf);
    }

    [Fact]
    public void EnemyWalksToThePlayerFacingItThenStrikesEveryCooldown()
    {
        var enemy = Enemy(4, 0, 2);
        var health = player.GetComponent<Health>();
        Program.Command("25");
        // In 25 frames the enemy moves from x 4 to 3. Its x scale of -1 makes it face the player
        // on its left.
        Assert.Equal(3f, enemy.transform.position.x, 3);
        Assert.Equal(new Vector3(-1, 1, 1), enemy.transform.localScale);
        Assert.Equal(3, health.currentHealth);
        Program.Command("40");
        // It stops near x 1.48 and the first strike takes health from 3 to 2; the next 40 frames
        // bring no strike and the one after comes within 15.
        Assert.Equal(1.48f, enemy.transform.position.x, 2);
        Assert.Equal(2, health.currentHealth);
        Program.Command("40");
        Assert.Equal(1.48f, enemy.transform.position.x, 2);
        Assert.Equal(2, health.currentHealth);
        Program.Command("15");
        Assert.Equal(1, health.currentHealth);
        var hero = ReplacePlayer();
        Program.Command("60");
        // With the player replaced, the enemy goes on to strike the new hero, leaving it at 2.
        Assert.Equal(2, hero.GetComponent<Health>().currentHealth);
    }

    [Fact]
    public void DeadEnemyIsDestroyedAndRewardsEnergyUpToTheCap()
    {
        var energy = player.GetComponent<EnergyStorage>();
        var enemy = Enemy(1.8f, 0);
        Program.Command("");
        enemy.GetComponent<Health>().TakeDamage(3);
        // Killing damage does not remove the enemy at once; it is destroyed at the frame's end and
        // then has paid 1 energy.
        Assert.True(enemy != null);
        Program.Command("");
        Assert.True(enemy == null);
        Assert.Equal(1, energy.energy);

        energy.energy = energy.maxEnergy;
        Enemy(1.8f, 0).GetComponent<Health>().TakeDamage(5);
        // The reward comes within the TakeDamage call itself, and energy already at the maximum of
        // 20 stays at 20.
        Assert.Equal(20, energy.energy);
    }

    [Fact]
    public void WavesSpawnAroundThePlayerAndEndWithAPortalToTheHub()
    {
        spawner.enemiesPerWave = 2;
        spawner.totalWaves = 2;
        FramesUntilEnemies(1);
        // The first enemy spawns 15 units from the player at the origin; the second follows 150 to
        // 151 frames later.
        Assert.Equal(15f, GameObject.FindGameObjectWithTag("Enemy").transform.position.magnitude, 3);
        Assert.InRange(FramesUntilEnemies(2), 150, 151);
        Program.Command("100");
        var wave = GameObject.FindGameObjectsWithTag("Enemy");
        // With 2 enemies per wave, nothing more spawns while the wave is alive, and killing one
        // leaves one.
        Assert.Equal(2, wave.Length);
        wave[0].GetComponent<Health>().TakeDamage(3);
        Program.Command("200");
        Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
        wave[1].GetComponent<Health>().TakeDamage(3);
        Program.Command("");
        // Only after the whole wave is dead does the next wave start, within 149 to 151 frames.
        Assert.InRange(FramesUntilEnemies(1), 149, 151);
        FramesUntilEnemies(2);
        wave = GameObject.FindGameObjectsWithTag("Enemy");
        wave[0].GetComponent<Health>().TakeDamage(3);
        Program.Command("");
        // The exit portal appears only when the last enemy of the last wave dies.
        Assert.Null(GameObject.Find("ExitPortal(Clone)"));
        wave[1].GetComponent<Health>().TakeDamage(3);
        Program.Command("2");
        var portal = GameObject.Find("ExitPortal(Clone)");
        // It stands at (3,0), leads to Spawn, and walking right into it loads the hub.
        Assert.Equal(new Vector3(3, 0, 0), portal.transform.position);
        Assert.Equal("Spawn", portal.GetComponent<Portal>().sceneToLoad);
        Program.Command("D 20");
        Assert.Equal("Spawn", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WavesSpawnAroundAPlayerWhoReplacedTheOldOne()
    {
        player.transform.position = new Vector3(5, 0, 0);
        ReplacePlayer();
        FramesUntilEnemies(1);
        // The old player stood at (5,0), yet the enemy spawns 15 units from the origin, where the
        // replacement is, so the spawner follows whichever player currently exists.
        Assert.Equal(15f, GameObject.FindGameObjectWithTag("Enemy").transform.position.magnitude, 3);
    }

    [Fact]
    public void PlayerDeathLoadsTheMenuOrRespawnsInFirstScene()
    {
        player.GetComponent<Health>().TakeDamage(3);
        Program.Command("");
        // Death in Level1 loads Menu and destroys the player.
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.True(player == null);

        Play.ToHub();
        var hero = GameObject.FindGameObjectWithTag("Player");
        hero.AddComponent<PlayerRespawn>();
        Program.Command("");
        hero.GetComponent<Health>().TakeDamage(3);
        Program.Command("");
        // With a PlayerRespawn added in the hub, death loads Level1 instead of the menu.
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
    }
}
