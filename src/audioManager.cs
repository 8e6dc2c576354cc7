/*
 * The last audioManager to wake becomes the instance, and GetInstance returns null until one has
 * woken.
 */
using UnityEngine;

/// <summary>
/// Plays the sound effects; addMusicManager adds the one instance.
/// </summary>
public class audioManager : MonoBehaviour
{
    private static audioManager instance = null;

    public static audioManager GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    public void PlaySoundEffect(string path)
    {
        AudioSource source = GetComponent<AudioSource>();
        if (source == null)
            source = gameObject.AddComponent<AudioSource>();
        // An AudioSource is added on first use; PlayOneShot lets several effects overlap on it.
        source.PlayOneShot(Resources.Load<AudioClip>(path));
    }
}
