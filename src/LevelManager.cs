using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    public LevelBtn[] btn_levels;
    public string[] levelNames;
    public string[] targetLevels;
    public Sprite[] levelImages;

    void Start()
    {
        int latest_level = LevelManager.GetLevel();
        for (int i=0; i<levelNames.Length;i++)
        {
            // Button i stores level i, the index SceneLoader reads; arrays must be at least
            // levelNames long.
            btn_levels[i].Init(targetLevels[i], levelNames[i], levelImages[i], i);
            // Buttons up to the saved highest level are unlocked; with no save only the first is.
            if (i<=latest_level)
                btn_levels[i].GetComponent<Button>().interactable=true;
            else
                btn_levels[i].GetComponent<Button>().interactable=false;
        }

    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public static int GetLevel()
    {
        return PlayerPrefs.GetInt("Level", 0);
    }

    public static void SetLevel(int level)
    {
        PlayerPrefs.SetInt("Level",level);
    }

    public static int GetCurrentLevel()
    {
        return PlayerPrefs.GetInt("CurrentLevel", 0);
    }

    public static void SetCurrentLevel(int level)
    {
        PlayerPrefs.SetInt("CurrentLevel",level);
    }

    /// <summary>
    /// Current level advances first; it becomes the unlocked level only when it is at or past the
    /// saved highest.
    /// </summary>
    public static void LevelUp()
    {
        PlayerPrefs.SetInt("CurrentLevel", GetCurrentLevel() + 1);
        if (LevelManager.GetLevel() <= LevelManager.GetCurrentLevel())
            PlayerPrefs.SetInt("Level", GetCurrentLevel());
    }
}
