// Stand-in for MasterAudio (DarkTonic.MasterAudio), the audio device: nothing is heard. It keeps
// the current playlist and clip and the sounds played, and prints one line for each call.
using System;
using System.Collections.Generic;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        public static string playlist, clip;
        public static List<string> sounds = new List<string>();

        public static void PlaySound(string sound)
        {
            sounds.Add(sound);
            Console.WriteLine("Sound: " + sound);
        }

        public static void StartPlaylist(string playlistName)
        {
            playlist = playlistName;
            Console.WriteLine("Playlist: " + playlistName);
        }

        public static void TriggerPlaylistClip(string clipName)
        {
            clip = clipName;
            Console.WriteLine("Clip: " + clipName);
        }

        public static void StopPlaylist()
        {
            StopAllPlaylists();
        }

        public static void StopAllPlaylists()
        {
            playlist = clip = null;
            Console.WriteLine("Playlist stopped");
        }
    }
}
