/*
 * Menu button for one level: LevelManager fills it through Init, and LoadScn saves its level index
 * as current before loading its target scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelBtn : MonoBehaviour
{
    public Text lvlText;
    public Image lvlImage;
    int thisLevel;
    /// <summary>
    /// Used until Init replaces it.
    /// </summary>
    string targetScn = "Crashing";
    

    public void Init(string targetScn, string lvlName, Sprite lvlImage, int level)
    {
        this.targetScn = targetScn;
        lvlText.text = lvlName;
        this.lvlImage.sprite = lvlImage;
        this.thisLevel = level;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void LoadScn()
    {
        LevelManager.SetCurrentLevel(this.thisLevel);
        SceneManager.LoadScene(targetScn);
    }
}
