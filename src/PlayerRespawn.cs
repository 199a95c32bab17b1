/*
 * On death, loads the scene named firstSceneName through Health's DieAction.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerRespawn : MonoBehaviour
{
    public string firstSceneName = "Level1";
    
    void Start()
    {
        Health health = GetComponent<Health>();
        if (health != null)
        {
            // The assignment replaces any other DieAction handler, such as PlayerDeath's;
            // whichever Start runs last wins.
            health.DieAction = RespawnPlayer;
        }
    }
    
    void RespawnPlayer()
    {
        SceneManager.LoadScene(firstSceneName);
    }
}
