/*
 * Keeps round health and score as statics that enemies change. Those calls only raise a flag, and
 * the next Update redraws the bar and text and checks for a win or loss. A win advances saved
 * progress, and either ending stops all enemies.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public Slider healthBar;
    public Text scoreText;
    public GameObject winUI;
    public GameObject gameOverUI;

    public static float health;
    public static int score;

    public static bool enableUpdate;

    void Start()
    {
        score=0;
        health=1.0f;
        healthBar.value = health;
    }

    // Update is called once per frame
    void Update()
    {
        if (enableUpdate)
            UpdateUI();
    }

    public static void ReduceHealth(){
        health-=0.05f;
        enableUpdate=true;
    }

    public static void IncreaseScore(){
        score++;
        enableUpdate=true;
    }

    void UpdateUI(){
        enableUpdate = false;
        if (health>0)
            healthBar.value = health;
        else
            healthBar.value = 0;

        scoreText.text = "SCORE : "+score;
        // The win check comes first, so reaching 400 points wins even if health ran out in the
        // same frame.
        if (score>399)
            Win();
        else if (health<=0)
            GameOver();

    }

    void Win(){
        LevelManager.LevelUp();
        winUI.SetActive(true);
        Enemy.active=false;
    }

    void GameOver(){
        gameOverUI.SetActive(true);
        Enemy.active=false;
    }
}
