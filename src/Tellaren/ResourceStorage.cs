/*
 * A ScriptableObject asset that holds named resource groups, a lock flag, notes and the separator.
 * The engine requires the separator to be non-empty on Awake.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Tellaren
{
    [System.Serializable]
    public sealed class ResourceGroup
    {
        public string key;
        public string desc;
        public List<Resource> resources = new List<Resource>();
    }

    public sealed class ResourceStorage : ScriptableObject
    {       
        [HideInInspector]
        public bool locked;

        public string description = "Description or notes here...";

        [HideInInspector]
        public List<ResourceGroup> groups = new List<ResourceGroup>();

        [HideInInspector]
        public string separator = "/";
    }
}
