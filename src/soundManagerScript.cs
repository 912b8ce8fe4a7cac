/*
 * At Awake, creates one AudioSource per configured Sound on this object, then plays the sounds by
 * name on request.
 */
using System;
using UnityEngine;

public class soundManagerScript : MonoBehaviour
{
    public Sound[] sounds;

    void Awake()
    {
        foreach(Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;

            s.source.volume = s.volume;

            s.source.loop = s.loop;
        }
    }

    public void Play(string name)
    {
        // Uses the first sound whose name matches.
        Sound s = Array.Find(sounds, sound => sound.name == name);
        
        if(s.source != null)
        {
            // Stackable sounds restart on every call; the others are skipped while still playing.
            if (s.stackAble)
            {
                s.source.Play();
                return;
            }
            
            if(!s.stackAble && !s.source.isPlaying)
            {
                s.source.Play();
            }
        }
        
    }


}
