/*
 * Places the Player when the scene starts. If the ShouldTeleport flag is 1 it uses the X/Y that
 * ReturnPortal saved; otherwise it uses defaultSpawnPoint, if one is assigned.
 */
using UnityEngine;

public class MainSceneStart : MonoBehaviour
{
    public Transform defaultSpawnPoint;

    private void Start()
    {
        if (PlayerPrefs.GetInt("ShouldTeleport", 0) == 1)
        {
            float x = PlayerPrefs.GetFloat("ReturnPosX", 0);
            float y = PlayerPrefs.GetFloat("ReturnPosY", 0);
            
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            if (player != null)
            {
                // Z is set to 0 whatever the player's previous depth was.
                player.transform.position = new Vector3(x, y, 0);
                Debug.Log($"Игрок телепортирован в точку ({x}, {y})");
            }
            
            // Clearing the flag makes the saved position apply once; later loads use the default
            // spawn point.
            PlayerPrefs.SetInt("ShouldTeleport", 0);
            PlayerPrefs.Save();
        }
        else if (defaultSpawnPoint != null)
        {
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            if (player != null)
            {
                player.transform.position = defaultSpawnPoint.position;
            }
        }
    }
}
