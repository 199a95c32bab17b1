/*
 * Lets the player trade energy for upgrades at the idol, stage by stage. MakeSacrifice charges
 * currentCost from the Player's EnergyStorage. It raises maxEnergy and PlayerAttack.damage by the
 * stage bonuses, grows the idol and raises the cost. After sacrificesNeeded sacrifices,
 * CompleteStage opens the stage's portal and InitializeStage loads the next stage's base cost.
 * Player components are found by tag in Start and again on demand.
 */
using UnityEngine;
using System;

public class IdolGrowth : MonoBehaviour
{
    /// <summary>
    /// Per-stage settings edited in the inspector.
    /// </summary>
    [Serializable]
    public class GrowthStage
    {
        public Portal portalToOpen;
        public int baseCost = 10;
        public int costIncrease = 5;
        public int damageBonus = 1;
        public int capacityBonus = 5;
        public int sacrificesNeeded = 3;
    }

    /// <summary>
    /// The array length is the number of stages; once currentStage reaches it, sacrifices are
    /// ignored.
    /// </summary>
    public GrowthStage[] stages = new GrowthStage[3];

    private EnergyStorage energyStorage;
    private PlayerAttack playerAttack;
    private int currentStage = 0;
    private int sacrificesMadeInStage = 0;
    public int currentCost;
    private int totalSacrifices = 0;
    private float currentSize = 1f;

    void Start()
    {
        FindPlayerComponents();
        InitializeStage();
    }
    
    void FindPlayerComponents()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            energyStorage = player.GetComponent<EnergyStorage>();
            playerAttack = player.GetComponent<PlayerAttack>();
            
            if (energyStorage == null)
            {
                Debug.LogError("Не найден EnergyStorage у игрока");
            }
            if (playerAttack == null)
            {
                Debug.LogError("Не найден PlayerAttack у игрока");
            }
        }
    }

    void InitializeStage()
    {
        // With no stages left, currentCost keeps its last value.
        if (currentStage >= stages.Length) return;
        
        GrowthStage stage = stages[currentStage];
        currentCost = stage.baseCost;
        sacrificesMadeInStage = 0;
    }

    public void MakeSacrifice()
    {
        if (energyStorage == null || playerAttack == null)
        {
            FindPlayerComponents();
            
            if (energyStorage == null || playerAttack == null)
            {
                return;
            }
        }
        
        if (currentStage >= stages.Length) return;

        GrowthStage stage = stages[currentStage];

        // Example with defaults: costs run 10, 15, 20 within a stage. With 10 energy the first
        // sacrifice leaves 0, raises maxEnergy by 5 and raises damage by 1.
        if (energyStorage.energy >= currentCost)
        {
            // Успешное подношение
            energyStorage.Remove(currentCost);
            
            // Улучшения
            energyStorage.maxEnergy += stage.capacityBonus;
            playerAttack.damage += stage.damageBonus;
            
            totalSacrifices++;
            sacrificesMadeInStage++;
            // Увеличение размера идола
            currentSize += 0.15f;
                // The scale is absolute, so after three sacrifices the idol's scale is 1.45.
                transform.localScale = Vector3.one * currentSize;
                
            Debug.Log($"Подношение! Этап {currentStage + 1}, подношений: {sacrificesMadeInStage}/{stage.sacrificesNeeded}");
            Debug.Log($"Урон: {playerAttack.damage}, Энергия: {energyStorage.energy}/{energyStorage.maxEnergy}");
            
            // Увеличение стоимости
            currentCost += stage.costIncrease;

            // currentCost has already risen here, but InitializeStage resets it to the next
            // stage's baseCost.
            if (sacrificesMadeInStage >= stage.sacrificesNeeded)
            {
                CompleteStage();
            }
        }
        else
        {
            Debug.Log($"Недостаточно энергии! Нужно: {currentCost}, есть: {energyStorage.energy}");
        }
    }

    void CompleteStage()
    {
        GrowthStage stage = stages[currentStage];

        // Открываем портал текущего этапа
        if (stage.portalToOpen != null)
        {
            stage.portalToOpen.OpenPortal();
            Debug.Log($"Портал этапа {currentStage + 1} открыт!");
        }

        // Advancing first makes InitializeStage read the next stage.
        currentStage++;

        if (currentStage < stages.Length)
        {
            InitializeStage();
            Debug.Log($"Начинается этап {currentStage + 1}");
        }
        else
        {
            Debug.Log("Все этапы завершены!");
        }
    }
}
