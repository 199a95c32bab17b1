using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour
{
    /// <summary>
    /// If more than one PersistentUI-tagged object exists, this copy destroys itself so the one
    /// already carried over stays.
    /// </summary>
    private void Awake()
    {
        // Проверяем, нет ли уже другого объекта с таким тегом
        if (GameObject.FindGameObjectsWithTag("PersistentUI").Length > 1)
        {
            Destroy(gameObject);
            return;
        }
        
        DontDestroyOnLoad(gameObject);
    }
}
