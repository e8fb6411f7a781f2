// Stand-in for BepInEx, the mod loader; settings keep their defaults.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using BepInEx.Configuration;
using UnityEngine;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        /// <summary>
        /// The GUID, name and version are dropped here, while BepInEx's attribute keeps them as
        /// properties.
        /// </summary>
        public BepInPlugin(string guid, string name, string version)
        {
        }
    }

    public class BaseUnityPlugin : MonoBehaviour
    {
        public ConfigFile Config { get; } = new ConfigFile();
    }
}

namespace BepInEx.Configuration
{
    public class ConfigFile
    {
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description) =>
            new ConfigEntry<T> { Value = defaultValue };
    }

    public class ConfigEntry<T>
    {
        public T Value { get; set; }
    }

    public struct KeyboardShortcut
    {
        private readonly KeyCode _mainKey;
        private readonly KeyCode[] _modifiers;

        public KeyboardShortcut(KeyCode mainKey, params KeyCode[] modifiers)
        {
            _mainKey = mainKey;
            _modifiers = modifiers;
        }

        public bool IsPressed() => Input.GetKey(_mainKey) && _modifiers.All(Input.GetKey);

        public override string ToString() => string.Join(" + ",
            _modifiers.Append(_mainKey).Select(k => Regex.Replace(k.ToString(), "(?<=[a-z])(?=[A-Z])", " ")));
    }
}
