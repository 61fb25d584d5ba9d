/*
 * Pairs a named audio clip with the volume to play it at.
 */
using UnityEngine;

public struct Clip
{
    public string Name;
    public AudioClip MyClip;
    public float Volume;
}
