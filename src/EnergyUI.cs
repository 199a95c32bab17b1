/*
 * Copies the Player's EnergyStorage into a slider and an "energy/max" text every frame. It keeps
 * retrying the lookup while none is bound.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class EnergyUI : MonoBehaviour
{
    public Slider energySlider;
    public TextMeshProUGUI energyText;

    private EnergyStorage playerEnergy;

    void Start()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            playerEnergy = player.GetComponent<EnergyStorage>();
        }
    }

    void Update()
    {
        // Calling Start again repeats the tag lookup, so the UI binds once a Player exists.
        if (playerEnergy == null) Start();
        if (playerEnergy != null && energySlider != null && energyText != null)
        {
            // maxValue is set before value so the slider does not clamp a value above the previous
            // maximum.
            energySlider.maxValue = playerEnergy.maxEnergy;
            energySlider.value = playerEnergy.energy;
            energyText.text = playerEnergy.energy + "/" + playerEnergy.maxEnergy;
        }
    }
}
