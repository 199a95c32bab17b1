/*
 * On player contact, stores exactReturnPosition and a ShouldTeleport flag in PlayerPrefs, then
 * loads returnScene, where MainSceneStart reads them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ReturnPortal : MonoBehaviour
{
    public string returnScene = "MainScene";
    public Vector2 exactReturnPosition = new Vector2(0, 0);
    
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            // Сохраняем точные координаты
            PlayerPrefs.SetFloat("ReturnPosX", exactReturnPosition.x);
            PlayerPrefs.SetFloat("ReturnPosY", exactReturnPosition.y);
            PlayerPrefs.SetInt("ShouldTeleport", 1);
            // Writing to disk before the load keeps the values even if the game stops during the
            // transition.
            PlayerPrefs.Save();
            
            SceneManager.LoadScene(returnScene);
        }
    }
}
