using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerPersistent : MonoBehaviour
{
    void Awake()
    {
        // Если уже есть игрок с таким тегом - уничтожаем новый
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        // Every Player-tagged object after the first in the search result is destroyed; this one
        // is then carried across scene loads.
        if (players.Length > 1)
        {
            // Оставляем только первый созданный
            for (int i = 1; i < players.Length; i++)
            {
                Destroy(players[i]);
            }
        }
        DontDestroyOnLoad(gameObject);
    }
}
