// Stand-in for FMOD for Unity (FMODUnity, FMOD.Studio): no audio. PlayOneShot writes the event played
// to the console; StudioEventEmitter keeps the parameters set on it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FMODUnity
{
    public class EventRefAttribute : Attribute { }

    public static class RuntimeManager
    {
        public static void PlayOneShot(string path, Vector3 position) { Console.WriteLine("FMOD PlayOneShot " + path); }
    }

    public class StudioEventEmitter : MonoBehaviour
    {
        public readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        public void SetParameter(string name, float value) { parameters[name] = value; }
    }
}

namespace FMOD.Studio
{
    // WASDPlayerController names this namespace and uses none of it.
    public struct EventInstance { }
}
