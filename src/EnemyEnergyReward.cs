/*
 * Adds energyReward to the first EnergyStorage found in the scene.
 */
using UnityEngine;

public class EnemyEnergyReward : MonoBehaviour
{
    public int energyReward = 1;

    public void GiveEnergy()
    {
        FindObjectOfType<EnergyStorage>().Add(energyReward);
    }
}
