using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerPersistent : MonoBehaviour
{
    void Awake()
    {
        // Если уже есть игрок с таким тегом - уничтожаем новый
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        // With another Player-tagged object present this one is the newcomer and is destroyed;
        // otherwise it is carried across scene loads.
        if (players.Length > 1)
        {
            // Оставляем только первый созданный
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }
}
