/*
 * Copies the Player's current and maximum health into a slider every frame. It retries the tag
 * lookup while no Health is bound.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthUI : MonoBehaviour
{
    public Slider healthSlider;

    private Health playerHealth;

    void Start()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            playerHealth = player.GetComponent<Health>();
        }
    }

    void Update()
    {
        if (playerHealth == null) Start();
        if (playerHealth != null && healthSlider != null)
        {
            // Refreshed every Update, so damage shows on the slider in the next frame.
            healthSlider.value = playerHealth.currentHealth;
            healthSlider.maxValue = playerHealth.maxHealth;
        }
    }
}
