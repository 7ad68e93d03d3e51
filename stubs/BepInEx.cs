// Stand-in for the BepInEx loader: the plug-in attribute, the plug-in base class and the step
// that starts the plug-ins of a mod's assembly.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string GUID, string Name, string Version) { }
    }

    public class BaseUnityPlugin : MonoBehaviour { }

    public static class PluginLoader
    {
        /// <summary>Adds each class marked [BepInPlugin] in the assembly to a new GameObject.</summary>
        public static void Load(Assembly assembly)
        {
            foreach (Type type in assembly.GetTypes().Where(t => t.IsDefined(typeof(BepInPlugin))))
                new GameObject(type.Name).AddComponent(type);
        }
    }
}
