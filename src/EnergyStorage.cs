/*
 * Keeps energy clamped to 0..maxEnergy on each Add or Remove; e.g. 18 plus 5 with a cap of 20
 * gives 20.
 */
using UnityEngine;

public class EnergyStorage : MonoBehaviour
{
    public int energy;
    public int maxEnergy = 20;

    public void Add(int amount)
    {
        energy += amount;
        if (energy > maxEnergy)
            energy = maxEnergy;
    }

    public void Remove(int amount)
    {
        energy -= amount;
        if (energy < 0)
            energy = 0;
    }
}
