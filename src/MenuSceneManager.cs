/*
 * Wires the menu's start, reset and quit buttons and tints them green, amber and red. Start loads
 * build index 1. Reset wipes all PlayerPrefs, including opened-portal flags and the pending return
 * position, then shows a message in a ResetText object if one exists.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class MenuSceneManager : MonoBehaviour
{
    public Button startButton;
    public Button resetButton;
    public Button quitButton;

    void Start()
    {
        startButton.onClick.AddListener(StartGame);
        resetButton.onClick.AddListener(ResetProgress);
        quitButton.onClick.AddListener(QuitGame);
        
        SetupButtonColors();
    }

    public void StartGame()
    {
        SceneManager.LoadScene(1); // Индекс сцены Spawn
    }

    public void ResetProgress()
    {
        // Самый простой способ
        PlayerPrefs.DeleteAll();
        // Save writes the cleared prefs to disk at once.
        PlayerPrefs.Save();
        
        Debug.Log("Весь прогресс сброшен!");
        ShowResetMessage();
    }

    public void QuitGame()
    {
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }
    
    void SetupButtonColors()
    {
        // ColorBlock is a struct, so for each button it is copied, edited and assigned back.
        ColorBlock colors = startButton.colors;
        colors.normalColor = new Color(0.2f, 0.8f, 0.2f);
        colors.highlightedColor = new Color(0.3f, 0.9f, 0.3f);
        startButton.colors = colors;
        
        colors = resetButton.colors;
        colors.normalColor = new Color(0.9f, 0.7f, 0.2f);
        colors.highlightedColor = new Color(1f, 0.8f, 0.3f);
        resetButton.colors = colors;
        
        colors = quitButton.colors;
        colors.normalColor = new Color(0.9f, 0.2f, 0.2f);
        colors.highlightedColor = new Color(1f, 0.3f, 0.3f);
        quitButton.colors = colors;
    }
    
    void ShowResetMessage()
    {
        // Looking up by name does nothing if the object or its text component is absent.
        GameObject textObj = GameObject.Find("ResetText");
        if (textObj != null)
        {
            TextMeshProUGUI resetText = textObj.GetComponent<TextMeshProUGUI>();
            if (resetText != null)
            {
                resetText.text = "Прогресс сброшен!";
            }
        }
    }
}
