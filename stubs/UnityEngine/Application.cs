// Stand-in for the Unity engine (UnityEngine.dll): the application, time, input, saved settings and
// network check, with only the members that the game's scripts, the example host and the tests call.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum KeyCode { Escape, F12 }

    public static class Application
    {
        public static int loadedLevel;
        public static bool hasQuit;
        public static NetworkReachability internetReachability = NetworkInterface.GetIsNetworkAvailable()
            ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

        // The load happens at the end of the frame.
        public static void LoadLevel(int index) => SceneManager.pending = index;

        public static void Quit()
        {
            Console.WriteLine("Application quit");
            hasQuit = true;
        }

        // No browser here: the address is printed.
        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);

        // The renderer's stand-in: a blank greyscale PNG of the screen's size times superSize.
        public static void CaptureScreenshot(string filename, int superSize)
        {
            int width = 800 * superSize, height = 480 * superSize;
            var header = new MemoryStream();
            foreach (var n in new[] { width, height }) header.Write(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(n)));
            header.Write(new byte[] { 8, 0, 0, 0, 0 });
            var pixels = new MemoryStream();
            using (var z = new ZLibStream(pixels, CompressionLevel.Optimal)) z.Write(new byte[(width + 1) * height]);
            using var file = File.Create(filename);
            file.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(file, "IHDR", header.ToArray());
            Chunk(file, "IDAT", pixels.ToArray());
            Chunk(file, "IEND", new byte[0]);
            Console.WriteLine("Screenshot saved: " + filename);
        }

        static void Chunk(Stream file, string type, byte[] data)
        {
            var typed = new List<byte>(Encoding.ASCII.GetBytes(type));
            typed.AddRange(data);
            uint crc = ~0u;
            foreach (var b in typed)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320u & (0u - (crc & 1)));
            }
            file.Write(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(data.Length)));
            file.Write(typed.ToArray());
            file.Write(BitConverter.GetBytes(IPAddress.HostToNetworkOrder((int)~crc)));
        }
    }

    public static class Time
    {
        public static float deltaTime, time;
    }

    public static class Input
    {
        // Set by the host for the one frame after a key press.
        public static KeyCode? pressed;

        public static bool GetKeyDown(KeyCode key) => pressed == key;
    }

    public static class PlayerPrefs
    {
        public static SortedDictionary<string, int> ints = new SortedDictionary<string, int>();

        public static int GetInt(string key) => ints.GetValueOrDefault(key);

        public static void SetInt(string key, int value) => ints[key] = value;

        public static void DeleteAll() => ints.Clear();
    }

    /// <summary>
    /// One echo, sent when made: done once answered or failed, time -1 without a reply or for a bad address.
    /// </summary>
    public class Ping
    {
        public bool isDone = true;
        public int time = -1;

        public Ping(string address)
        {
            try
            {
                var reply = new System.Net.NetworkInformation.Ping().Send(IPAddress.Parse(address), 1000);
                if (reply.Status == IPStatus.Success) time = (int)reply.RoundtripTime;
            }
            catch (Exception)
            {
            }
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }
}
