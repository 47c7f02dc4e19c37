// Stand-in for the MasterAudio sound plug-in (DarkTonic.MasterAudio), plain: no sound device, it records and logs what it is asked.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        public static List<string> PlayedSounds = new List<string>();
        public static List<string> StoppedSounds = new List<string>();
        public static string NowPlaylist;

        public static void PlaySound(string sound)
        {
            PlayedSounds.Add(sound);
            Debug.Log("MasterAudio: play " + sound);
        }

        public static void PlaySound3DAtVector3(string sound, Vector3 position, float volume, float? pitch, float delay, string variation)
        {
            // Position, volume, pitch, delay and variation are all ignored, and the sound is only
            // recorded as a plain PlaySound; MasterAudio plays it at the given point.
            PlaySound(sound);
        }

        public static void StopAllOfSound(string sound)
        {
            StoppedSounds.Add(sound);
            Debug.Log("MasterAudio: stop " + sound);
        }

        public static void StartPlaylist(string playlist)
        {
            NowPlaylist = playlist;
            Debug.Log("MasterAudio: playlist " + playlist);
        }

        public static void StopPlaylist()
        {
            NowPlaylist = null;
            Debug.Log("MasterAudio: playlist stopped");
        }
    }
}
