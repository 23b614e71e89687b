/*
 * Keeps a per-region navigation animation that is set once and consumed by the next read. Both
 * static methods lock one shared object on the lazily created singleton. AddAnimationType stores
 * or overwrites the entry for a region, and GetAnimationType returns the entry's enum name and
 * removes it, or returns None when the region has no entry.
 */
using Project.Structure.SEnum;
using System.Collections.Generic;

namespace Resource.Utilities
{
    public class AnimationManager
    {
        private static AnimationManager _manager;
        private static object _lockInit = new object();
        private AnimationManager()
        {
            _animationType = new Dictionary<RegionName, NavigationAnimationType>();
        }
        public static AnimationManager Instance
        {
            get
            {
                // Locking _lockInit makes concurrent first accesses build a single instance.
                lock (_lockInit)
                {
                    if (_manager == null)
                    {
                        _manager = new AnimationManager();
                    }
                    return _manager;
                }
            }
        }
        private Dictionary<RegionName, NavigationAnimationType> _animationType;
        private object _lockAnimationType = new object();

        public static void AddAnimationType(RegionName regionName, NavigationAnimationType animationType)
        {
            lock (AnimationManager.Instance._lockAnimationType)
            {
                AnimationManager.Instance._animationType[regionName] = animationType;
            }
        }

        /// <summary>
        /// This is a one-shot read: once a stored value has been returned, a second call for the
        /// same region gets "None" until AddAnimationType runs again.
        /// </summary>
        public static string GetAnimationType(RegionName regionName)
        {
            lock (AnimationManager.Instance._lockAnimationType)
            {
                var result = NavigationAnimationType.None;
                if (AnimationManager.Instance._animationType.ContainsKey(regionName))
                {
                    result = AnimationManager.Instance._animationType[regionName];
                    AnimationManager.Instance._animationType.Remove(regionName);
                }
                return result.ToString();
            }
        }
    }
}
