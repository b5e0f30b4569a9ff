/*
 * Plays background music once across scene loads; instances started after the first disable their
 * own AudioSource.
 */
using UnityEngine;

public class Bg_music : MonoBehaviour
{
    AudioSource bg_source;
    /// <summary>
    /// Static, so it outlives scene loads and is seen by every later instance.
    /// </summary>
    static bool playing_music = false;

    void Start()
    {
        bg_source = GetComponent<AudioSource>();
        if (playing_music)
        {
            bg_source.enabled = false;
        }
        else
        {
            bg_source.enabled = true;
            bg_source.Play();
            playing_music = true;
            DontDestroyOnLoad(this.gameObject);
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
