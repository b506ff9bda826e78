// Stand-in for Unity's Transform: a hierarchy of position, rotation and scale, world values derived
// from the parents. Only the members the game's scripts call.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// World position, rotation and scale are computed on every read by walking up the parents, and
    /// the setters convert back into local values, so a child follows its parent without stored
    /// world state.
    /// </summary>
    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = new Quaternion(0, 0, 0, 1);
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get { return parentT; } set { SetParent(value); } }
        internal Transform root { get { return parentT == null ? this : parentT.root; } }

        /// <summary>Keeps the world position, rotation and scale.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if (parentT != null) parentT.children.Remove(this);
            parentT = newParent;
            if (newParent != null) newParent.children.Add(this);
            position = pos;
            rotation = rot;
            localScale = newParent == null ? scale : Vector3.Scale(scale, newParent.lossyScale, true);
        }

        internal Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale, false); } }

        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.position + parentT.rotation * Vector3.Scale(parentT.lossyScale, localPosition, false); }
            set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = parentT == null ? value : parentT.rotation.Inverse() * value; }
        }

        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            return Vector3.Scale(rotation.Inverse() * (point - position), lossyScale, true);
        }

        public void Translate(Vector3 translation) { position = position + rotation * translation; }

        public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
    }
}
