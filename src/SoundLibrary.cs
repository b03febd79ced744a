/*
 * Maps group IDs to clip arrays on Awake and returns a random clip from a named group, or null for
 * an unknown name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SoundLibrary : MonoBehaviour
{
    public SoundGroup[] soundGroups;

    Dictionary<string, AudioClip[]> groupDictionary = new Dictionary<string, AudioClip[]>();

    private void Awake()
    {
        foreach (SoundGroup soundGroup in soundGroups)
        {
            // Dictionary.Add throws on a duplicate groupID, so IDs must be unique.
            groupDictionary.Add(soundGroup.groupID, soundGroup.group);
        }
    }

    public AudioClip GetClipFromName(string name)
    {
        if (groupDictionary.ContainsKey(name))
        {
            AudioClip[] sounds = groupDictionary[name];
            // The integer Range excludes its upper bound, so any index from 0 to Length-1 can be
            // picked.
            return sounds[UnityEngine.Random.Range(0, sounds.Length)];
        }

        return null;
    }

    [Serializable]
    public class SoundGroup
    {
        public string groupID;
        public AudioClip[] group;
    }
}
