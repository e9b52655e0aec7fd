using UnityEngine;
using Core.Model;

/// <summary>
/// Plays the game's sounds: list 1 (buttons, taps) on the first source, list 2 (level-up, animals)
/// on the second.
/// </summary>
public class ControllerSound : Singleton<ControllerSound>
{
    public AudioSource audioSource1;
    public AudioSource audioSource2;
    public AudioClip[] listClip1;
    public AudioClip[] listClip2;

    public void Sound1(int id)
    {
        audioSource1.clip = listClip1[id];
        audioSource1.Play();
    }

    public void Sound2(int id)
    {
        audioSource2.clip = listClip2[id];
        audioSource2.Play();
    }
}
