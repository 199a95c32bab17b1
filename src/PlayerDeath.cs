/*
 * Makes this object's death reload build index 0 by setting Health's DieAction in Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerDeath : MonoBehaviour
{
    void Start()
    {
        Health health = GetComponent<Health>();
        if (health != null)
        {
            health.DieAction = () =>
            {
                SceneManager.LoadScene(0); // 0 = первая сцена
            };
        }
    }
}
