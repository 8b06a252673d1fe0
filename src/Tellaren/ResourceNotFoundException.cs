using System;

namespace Tellaren
{
    // A message for when a Resource or ResourceGroup is not found
    public sealed class ResourceNotFoundException : ResourceException
    {
        public ResourceNotFoundException(string resourceKey, string groupKey) : base(resourceKey, groupKey)
        {
        }

        /// <summary>
        /// For a missing group itself; no resource key reaches the base.
        /// </summary>
        public ResourceNotFoundException(string groupKey) : base(groupKey)
        {
        }
    }
}
