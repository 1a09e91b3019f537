// Stands in for part of the Unity engine: Transform (the object tree, local and world position,
// scale and rotation, FindChild by path, Translate, Rotate).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Stores local position, rotation and scale for each object in a parent/child tree, and works
    /// out world values on each read by walking up the parents. Reparenting keeps world values and
    /// notifies EngineHost when the object's active-in-hierarchy state flips.
    /// </summary>
    public enum Space
    {
        World = 0,
        Self = 1
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentT;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        [NonSerialized] internal Vector3 localPos = new Vector3(0f, 0f, 0f);
        [NonSerialized] internal Quaternion localRot = Quaternion.identity;
        [NonSerialized] internal Vector3 localScl = new Vector3(1f, 1f, 1f);

        internal Transform()
        {
        }

        // Setting the parent keeps the world position, rotation and scale, as Unity does.
        public Transform parent
        {
            get { return parentT; }
            set
            {
                if (value == parentT) return;
                bool was = owner.activeInHierarchy;
                Vector3 pos = position, scl = lossyScale;
                Quaternion rot = rotation;
                if (parentT != null) parentT.children.Remove(this);
                parentT = value;
                if (value != null) value.children.Add(this);
                position = pos;
                rotation = rot;
                localScl = value == null ? scl : Divide(scl, value.lossyScale);
                bool now = owner.activeInHierarchy;
                if (now && !was) EngineHost.Activate(owner);
                else if (was && !now) EngineHost.Deactivate(owner);
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public int GetChildCount()
        {
            return children.Count;
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        // "a/b/c": a child named a (inactive ones too), its child b, then c; null when missing.
        public Transform FindChild(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in t.children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public Vector3 localPosition
        {
            get { return localPos; }
            set { localPos = value; }
        }

        public Vector3 localScale
        {
            get { return localScl; }
            set { localScl = value; }
        }

        public Vector3 position
        {
            get
            {
                if (parentT == null) return localPos;
                return parentT.position + parentT.rotation.Rotate(Multiply(parentT.lossyScale, localPos));
            }
            set
            {
                if (parentT == null) localPos = value;
                else localPos = Divide(parentT.rotation.Inverse().Rotate(value - parentT.position), parentT.lossyScale);
            }
        }

        public Quaternion rotation
        {
            get { return parentT == null ? localRot : parentT.rotation.Multiply(localRot); }
            set { localRot = parentT == null ? value : parentT.rotation.Inverse().Multiply(value); }
        }

        internal Vector3 lossyScale
        {
            // Scales are multiplied axis by axis, ignoring rotation. With a rotated child under a
            // non-uniformly scaled parent, world values here differ from Unity, whose full
            // matrices can produce skew.
            get { return parentT == null ? localScl : Multiply(parentT.lossyScale, localScl); }
        }

        public void Translate(float x, float y, float z)
        {
            Translate(new Vector3(x, y, z), Space.Self);
        }

        public void Translate(Vector3 translation)
        {
            Translate(translation, Space.Self);
        }

        // Self: along the object's own (rotated) axes; World: along the world axes.
        public void Translate(Vector3 translation, Space relativeTo)
        {
            Vector3 world = relativeTo == Space.Self ? rotation.Rotate(translation) : translation;
            if (parentT == null) localPos = localPos + world;
            else localPos = localPos + Divide(parentT.rotation.Inverse().Rotate(world), parentT.lossyScale);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRot = localRot.Multiply(Quaternion.Euler(xAngle, yAngle, zAngle));
        }

        public void Rotate(Vector3 axis, float angle)
        {
            localRot = localRot.Multiply(Quaternion.AngleAxis(angle, axis));
        }

        static Vector3 Multiply(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
        }
    }
}
