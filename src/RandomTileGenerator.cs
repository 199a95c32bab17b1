/*
 * Fills an endless tilemap around the Player with random tile variants. Whenever the player enters
 * a new cell, every empty cell within renderDistance on both axes gets a random tile. Existing
 * tiles are never replaced, so generated ground persists.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class RandomTileGenerator : MonoBehaviour
{
    public Tilemap tilemap;
    public Tile[] tileVariants; // Перетащите сюда все варианты плиток
    public int renderDistance = 5;

    private Transform player;
    private Vector3Int lastPlayerCell;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        lastPlayerCell = tilemap.WorldToCell(player.position);
        GenerateAround(lastPlayerCell);
    }

    void Update()
    {
        if (player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player")?.transform;
            return;
        }

        Vector3Int playerCell = tilemap.WorldToCell(player.position);
        if (playerCell != lastPlayerCell)
        {
            GenerateAround(playerCell);
            // Regeneration happens only when the cell changes, so standing still costs nothing.
            lastPlayerCell = playerCell;
        }
    }

    void GenerateAround(Vector3Int center)
    {
        // Covers a square of (2·renderDistance+1)² cells, e.g. 121 cells for renderDistance 5.
        for (int x = -renderDistance; x <= renderDistance; x++)
        {
            for (int y = -renderDistance; y <= renderDistance; y++)
            {
                Vector3Int cellPos = new Vector3Int(center.x + x, center.y + y, 0);

                // Генерируем только если здесь еще нет тайла
                if (!tilemap.HasTile(cellPos))
                {
                    if (tileVariants.Length > 0)
                    {
                        // The int overload of Random.Range excludes the upper bound, so every
                        // index is valid.
                        Tile randomTile = tileVariants[Random.Range(0, tileVariants.Length)];
                        tilemap.SetTile(cellPos, randomTile);
                    }
                }
            }
        }
    }
}
