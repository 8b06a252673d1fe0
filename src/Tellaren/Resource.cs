using System;

namespace Tellaren
{
    /// <summary>
    /// An entry of a ResourceGroup: the key it is asked for by, and its path under Resources.
    /// </summary>
    [Serializable]
    public sealed class Resource
    {
        public string key;
        public string path;
    }
}
