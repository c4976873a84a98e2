// Stand-in for Unity's Transform and RectTransform: the scene tree, with positions kept as plain
// offsets from the parent (no rotation or scale is applied to children).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get { return parentTransform; } }
        public int childCount { get { return children.Count; } }

        public Vector3 position
        {
            get { return (object)parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = (object)parentTransform == null ? value : value - parentTransform.position; }
        }
        /// <summary>
        /// rotation is only the local rotation here, whatever the parents' rotations are; in Unity
        /// it is the world rotation.
        /// </summary>
        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
            return children[index];
        }

        // Finds by path under this transform, inactive children included.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            bool was = gameObject.activeInHierarchy;
            Vector3 world = position;
            Attach(newParent);
            if (worldPositionStays) position = world;
            Engine.ActiveChanged(gameObject, was);
        }

        public void DetachChildren()
        {
            foreach (Transform child in children.ToList()) child.SetParent(null, true);
        }

        internal void Attach(Transform newParent)
        {
            if ((object)parentTransform != null) parentTransform.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parentTransform = newParent;
            if ((object)newParent != null) newParent.children.Add(this);
            else if (!gameObject.template) Engine.roots.Add(gameObject);
        }

        internal override void CopyFrom(Component source, Func<object, object> map)
        {
            Transform t = (Transform)source;
            localPosition = t.localPosition;
            localRotation = t.localRotation;
            localScale = t.localScale;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }

        internal override void CopyFrom(Component source, Func<object, object> map)
        {
            base.CopyFrom(source, map);
            sizeDelta = ((RectTransform)source).sizeDelta;
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }
}
