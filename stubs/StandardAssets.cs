// Stand-in for the engine's standard assets that src/ uses: the cross-platform input's virtual
// axes, AutoMoveAndRotate and the aeroplane controller's altitude.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        internal static readonly Dictionary<string, VirtualAxis> axes = new Dictionary<string, VirtualAxis>();

        public class VirtualAxis
        {
            internal readonly string name;
            internal float value;
            public VirtualAxis(string name) { this.name = name; }
            public void Update(float value) => this.value = value;
        }

        public static bool AxisExists(string name) => axes.ContainsKey(name);
        /// <summary>
        /// A duplicate name throws here; the asset logs an error instead.
        /// </summary>
        public static void RegisterVirtualAxis(VirtualAxis axis) => axes.Add(axis.name, axis);
        public static VirtualAxis VirtualAxisReference(string name) => axes[name];

        // An axis that nobody registered reads 0.
        public static float GetAxis(string name) => axes.TryGetValue(name, out var axis) ? axis.value : 0;
    }
}

namespace UnityStandardAssets.Utility
{
    public class AutoMoveAndRotate : MonoBehaviour
    {
        public Vector3andSpace rotateDegreesPerSecond = new Vector3andSpace();

        void Update()
        {
            transform.localRotation = transform.localRotation * Quaternion.Euler(rotateDegreesPerSecond.value * Time.deltaTime);
        }

        public class Vector3andSpace
        {
            public Vector3 value;
        }
    }
}

namespace UnityStandardAssets.Vehicles.Aeroplane
{
    /// <summary>
    /// Altitude is plain world height here; the asset measures height above the ground with a
    /// downward raycast.
    /// </summary>
    public class AeroplaneController : MonoBehaviour
    {
        // The plane's height.
        public float Altitude => transform.position.y;
    }
}
