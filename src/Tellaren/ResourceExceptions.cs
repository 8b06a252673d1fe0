/*
 * Exception types that keep their inputs (resource and group keys, path, loading type, separator
 * and filter) as properties and also format them into the message. The resource ones share an
 * abstract base that builds a "Resource: …, Group: …" prefix.
 */
using System;

namespace Tellaren
{
    public sealed class ResourceMissingException : ResourceException
    {
        /// <summary>
        /// For key "hero", group "ui" and path "a/b", the message is "Resource: hero, Group: ui,
        /// Path: a/b".
        /// </summary>
        public ResourceMissingException(string resourceKey, string groupKey, string path) 
            : base(resourceKey, groupKey, String.Format("Path: {0}", path))
        {
            Path = path;
        }

        public string Path { get; private set; }
    }
    
    public sealed class ResourceLoadingFailedException : Exception
    {
        public ResourceLoadingFailedException(string path, Type loadingType)
            : base(String.Format("Path: {0}, LoadingType: {1}", path, loadingType))
        {
            Path = path;
            LoadingType = loadingType;
        }

        public string Path { get; private set; }
        public Type LoadingType { get; set; }
    }

    public abstract class ResourceException : Exception
    {
        protected ResourceException(string resourceKey, string groupKey, string message)
            : base(String.Format("Resource: {0}, Group: {1}, {2}", resourceKey, groupKey, message))
        {
            ResourceKey = resourceKey;
            GroupKey = groupKey;
        }

        protected ResourceException(string resourceKey, string groupKey) 
            : base(String.Format("Resource: {0}, Group: {1}", resourceKey, groupKey))
        {
            ResourceKey = resourceKey;
            GroupKey = groupKey;
        }

        /// <summary>
        /// Only the group is known here, so ResourceKey stays null and the message starts at
        /// "Group:".
        /// </summary>
        protected ResourceException(string groupKey)
            : base(String.Format("Group: {0}", groupKey))
        {
            GroupKey = groupKey;
        }

        public string ResourceKey { get; private set; }
        public string GroupKey { get; private set; }
    }

    public sealed class InvalidFilterException : Exception
    {
        /// <summary>
        /// Holds the separator beside the rejected filter string, so a handler can see both.
        /// </summary>
        public InvalidFilterException(string separator, string filter)
            : base(String.Format("Separator: {0}, Filter: {1}", separator, filter))
        {
            Separator = separator;
            Filter = filter;            
        }

        public string Separator { get; private set; }
        public string Filter { get; private set; }
    }
}
