/*
 * Runs a set number of enemy waves around the Player, then opens a return portal beside them.
 * Update spawns one enemy every spawnRate seconds until the wave quota is met. Each enemy gets an
 * EnemyDeathNotifierSimple whose OnDestroy calls OnEnemyDied. A wave completes when its quota is
 * spawned and the live count reaches zero, and the counters then reset. After totalWaves waves,
 * spawning stops and a portal to the "Spawn" scene is created.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public GameObject enemyPrefab;
    public GameObject portalPrefab;
    public float spawnRate = 3f;
    public float spawnDistance = 15f;
    public int enemiesPerWave = 5;
    public int totalWaves = 3;
    public float portalSpawnDistance = 3f; // Дистанция спавна портала от игрока
    
    private Transform player;
    private float timer;
    private int currentWave = 0;
    private int enemiesSpawnedThisWave = 0;
    private int enemiesAlive = 0;
    private GameObject returnPortal;
    private bool isSpawning = true;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void Update()
    {
        // Once all waves are done, Update returns immediately and no further enemies appear.
        if (!isSpawning) return;

        if (player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player")?.transform;
            return;
        }
        
        timer += Time.deltaTime;
        
        // After the quota is spawned, the timer keeps growing but nothing spawns until
        // CompleteWave resets it.
        if (timer >= spawnRate && enemiesSpawnedThisWave < enemiesPerWave)
        {
            SpawnEnemy();
            timer = 0f;
        }
    }

    void SpawnEnemy()
    {
        // Normalising the unit-circle sample puts every enemy exactly spawnDistance from the
        // player, e.g. 15 units away.
        Vector2 spawnDirection = Random.insideUnitCircle.normalized;
        Vector2 spawnPosition = (Vector2)player.position + spawnDirection * spawnDistance;
        
        GameObject newEnemy = Instantiate(enemyPrefab, spawnPosition, Quaternion.identity);
        
        // Добавляем компонент для отслеживания смерти
        EnemyDeathNotifierSimple notifier = newEnemy.AddComponent<EnemyDeathNotifierSimple>();
        notifier.spawner = this;
        
        enemiesSpawnedThisWave++;
        enemiesAlive++;
    }

    public void OnEnemyDied()
    {
        enemiesAlive--;
        
        // Both checks are needed because enemies that die before the wave's last spawn can drop
        // the live count to zero early.
        if (enemiesAlive <= 0 && enemiesSpawnedThisWave >= enemiesPerWave)
        {
            CompleteWave();
        }
    }
    
    void CompleteWave()
    {
        currentWave++;
        Debug.Log($"Волна {currentWave} завершена!");
        
        if (currentWave >= totalWaves)
        {
            AllWavesCompleted();
        }
        else
        {
            enemiesSpawnedThisWave = 0;
            enemiesAlive = 0;
            timer = 0f;
            Debug.Log($"Начинается волна {currentWave + 1}");
        }
    }
    
    void AllWavesCompleted()
    {
        isSpawning = false;
        Debug.Log("Все волны пройдены! Создаю портал.");
        SpawnPortalNearPlayer();
    }
    
    void SpawnPortalNearPlayer()
    {
        if (portalPrefab == null || player == null) return;
        
        // Спавн портала рядом с игроком (справа)
        Vector3 portalPosition = player.position + Vector3.right * portalSpawnDistance;
        
        returnPortal = Instantiate(portalPrefab, portalPosition, Quaternion.identity);
        // Activated explicitly in case the prefab is stored inactive.
        returnPortal.SetActive(true);
        
        // Настраиваем сцену для возврата
        Portal portalComponent = returnPortal.GetComponent<Portal>();
        if (portalComponent != null)
        {
            portalComponent.sceneToLoad = "Spawn"; // Сцена первого прохождения
        }
        
        Debug.Log("Портал для возврата создан рядом с игроком");
    }
}

/// <summary>
/// Ties one spawned enemy's lifetime back to its spawner.
/// </summary>
public class EnemyDeathNotifierSimple : MonoBehaviour
{
    public EnemySpawner spawner;

    /// <summary>
    /// Runs whenever the enemy object is destroyed and reports the loss to the spawner.
    /// </summary>
    void OnDestroy()
    {
        if (spawner != null)
        {
            spawner.OnEnemyDied();
        }
    }
}
