/*
 * A scene-loading trigger that stays hidden until opened and remembers being opened in PlayerPrefs
 * under portalID. Dynamic portals skip the saved flag and stay active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Portal : MonoBehaviour
{
    public string sceneToLoad;
    public string portalID;
    public bool isDynamicPortal;

    void Start()
    {
        if (isDynamicPortal)
        {
            gameObject.SetActive(true);
            return;
        }

        if (string.IsNullOrEmpty(portalID))
        {
            // The default ID combines the scene and object names, so same-named portals in one
            // scene share a flag.
            portalID = SceneManager.GetActiveScene().name + "_" + gameObject.name;
        }

        if (PlayerPrefs.GetInt(portalID, 0) == 1)
        {
            Debug.Log("Портал " + portalID + " уже открыт");
            return;
        }

        // Start runs only on an active object, so a closed portal has to begin enabled to hide
        // itself.
        gameObject.SetActive(false);
    }

    public void OpenPortal()
    {
        gameObject.SetActive(true);
        if (!isDynamicPortal)
        {
            // Uses the ID computed in Start.
            PlayerPrefs.SetInt(portalID, 1);
            PlayerPrefs.Save();
        }
        Debug.Log("Портал открыт");
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            SceneManager.LoadScene(sceneToLoad);
        }
    }
}
