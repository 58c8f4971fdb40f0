// Stand-in for KlakNDI (Klak.Ndi): the network's sources come from NDI_SOURCES (";"-separated);
// a receiver named after a listed source reports 0 (connecting) for a frame, then 1.
using System;
using UnityEngine;

namespace Klak.Ndi
{
    public static class NdiManager
    {
        public static string[] GetSourceNames() =>
            (Environment.GetEnvironmentVariable("NDI_SOURCES") ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries);
    }

    public class NdiReceiver : MonoBehaviour
    {
        public string _sourceName;
        public int loadingState = -1;
        string _connected;
        public string sourceName { get => _sourceName; set => _sourceName = value; }

        void Update()
        {
            bool listed = Array.IndexOf(NdiManager.GetSourceNames(), _sourceName) >= 0;
            loadingState = !listed ? -1 : loadingState >= 0 && _connected == _sourceName ? 1 : 0;
            _connected = _sourceName;
        }
    }
}
