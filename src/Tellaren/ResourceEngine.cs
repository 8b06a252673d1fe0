using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Tellaren
{
    public sealed class ResourceEngine : ResourceEngineBase<ResourceEngine>
    {
        /// <summary>
        /// Finds the resource by group and key in the engine's storage and loads its asset as the given type.
        /// </summary>
        public static Object Load(string groupKey, string resourceKey, Type type)
        {
            var group = Engine.Storage.groups.FirstOrDefault(g => g.key == groupKey);
            if (group == null) throw new ResourceNotFoundException(groupKey);

            var resource = group.resources.FirstOrDefault(r => r.key == resourceKey);
            if (resource == null) throw new ResourceNotFoundException(resourceKey, groupKey);

            var asset = Resources.Load(resource.path);
            if (asset == null) throw new ResourceMissingException(resourceKey, groupKey, resource.path);

            if (!type.IsInstanceOfType(asset)) throw new ResourceLoadingFailedException(resource.path, type);

            return asset;
        }

        protected override void InitPool()
        {
            // Nothing in the game is pooled through the engine; assets come from Load.
        }
    }
}
