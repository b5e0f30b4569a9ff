using UnityEngine;

public class SceneLoader : MonoBehaviour
{
    public SpriteRenderer bg;
    public SpriteRenderer victim;
    public Sprite[] bg_images;
    public Color[] victim_colors;
    // Start is called before the first frame update
    void Start()
    {
        int level = LevelManager.GetCurrentLevel();
        // The current level indexes both arrays, so each needs an entry per level and a negative
        // level throws.
        bg.sprite = bg_images[level];
        victim.color = victim_colors[level];
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
