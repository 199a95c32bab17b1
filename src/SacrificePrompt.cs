/*
 * Shows a distance-gated prompt near an idol and forwards E presses to IdolGrowth. Start finds the
 * tagged prompt text, the player and the player's EnergyStorage. Update then measures the player's
 * distance each frame and toggles the prompt only when the player crosses displayDistance. While
 * the player is near, it refreshes the energy and cost text and calls IdolGrowth.MakeSacrifice on
 * E.
 */
using UnityEngine;
using TMPro;

public class SacrificePrompt : MonoBehaviour
{
    public float displayDistance = 3f;
    public TextMeshProUGUI promptText;
    /// <summary>
    /// Must be assigned in the Inspector, since nothing here looks it up; Update does nothing while
    /// it is null.
    /// </summary>
    public IdolGrowth idolGrowth;
    
    private Transform player;
    private EnergyStorage playerEnergy;
    /// <summary>
    /// Proximity from the previous frame, so SetActive runs only on the frame the player enters or
    /// leaves range.
    /// </summary>
    private bool isPlayerNear = false;
    
    void Start()
    {
        FindUI();
        FindPlayer();
    }
    
void FindUI()
{
    // Only the first object tagged UI_Prompt is used, found even when another prompt has already
    // hidden it; it starts hidden.
    GameObject promptObj = System.Array.Find(FindObjectsOfType<Transform>(true), t => t.CompareTag("UI_Prompt"))?.gameObject;
    if (promptObj != null)
    {
        // Replaces any promptText assigned in the Inspector.
        promptText = promptObj.GetComponent<TextMeshProUGUI>();
        if (promptText != null)
        {
            promptText.gameObject.SetActive(false);
        }
        else
        {
            Debug.LogError("UI объект найден, но на нем нет TextMeshProUGUI!");
        }
    }
    else
    {
        Debug.LogError("Не найден объект с тегом UI_Prompt!");
    }
}
    
    void FindPlayer()
    {
        GameObject playerObj = GameObject.FindGameObjectWithTag("Player");
        if (playerObj != null)
        {
            player = playerObj.transform;
            playerEnergy = playerObj.GetComponent<EnergyStorage>();
            if (playerEnergy == null)
            {
                Debug.LogError("У игрока нет EnergyStorage!");
            }
        }
        else
        {
            Debug.LogError("Не найден игрок с тегом Player!");
        }
    }
    
    void Update()
    {
        // A lookup that failed in Start stays failed, since nothing retries it, so the component
        // stays idle.
        if (promptText == null || player == null || playerEnergy == null || idolGrowth == null)
            return;
        
        float distance = Vector3.Distance(transform.position, player.position);
        bool wasNear = isPlayerNear;
        // The bound is inclusive: with displayDistance 3, a player exactly 3 units away counts as
        // near.
        isPlayerNear = distance <= displayDistance;
        
        if (isPlayerNear)
        {
            if (!wasNear)
            {
                promptText.gameObject.SetActive(true);
            }
            
            UpdateText();
            
            if (Input.GetKeyDown(KeyCode.E))
            {
                MakeSacrifice();
            }
        }
        else
        {
            if (wasNear)
            {
                promptText.gameObject.SetActive(false);
            }
        }
    }
    
    void UpdateText()
    {
        if (playerEnergy != null && promptText != null)
        {
            promptText.text = $"Нажмите E чтобы сделать подношение\nЭнергия: {playerEnergy.energy}/{playerEnergy.maxEnergy} нужно {idolGrowth.currentCost}";
        }
    }
    
    void MakeSacrifice()
    {
        if (idolGrowth != null)
        {
            Debug.Log("Пытаюсь сделать подношение...");
            idolGrowth.MakeSacrifice();
            // Refreshes the text right after the sacrifice, since the earlier UpdateText call this
            // frame showed the values from before it.
            UpdateText();
        }
    }
}
