// Stand-in for the Unity engine's Transform and RectTransform: a real parent/child hierarchy whose
// world position, rotation and scale compose the parents'.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component
    {
        internal Vector3 m_v3LocalPosition = Vector3.zero;
        internal Quaternion m_qLocalRotation = Quaternion.identity;
        internal Vector3 m_v3LocalScale = Vector3.one;
        internal Transform m_parent;
        internal readonly List<Transform> m_lstChildren = new List<Transform>();

        #region hierarchy
        public Transform parent { get { return m_parent; } }
        public int childCount { get { return m_lstChildren.Count; } }
        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
        /// throws a UnityException saying the child is out of bounds.
        /// </summary>
        public Transform GetChild(int index) { return m_lstChildren[index]; }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            if (wasActive && p != null && !p.gameObject.activeInHierarchy) Engine.Deactivate(gameObject);
            SetParentRaw(p);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p != null ? p.lossyScale : Vector3.one;
                m_v3LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            if (!wasActive && gameObject.activeInHierarchy) Engine.Activate(gameObject);
        }

        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        internal void SetParentRaw(Transform p)
        {
            if (m_parent != null) m_parent.m_lstChildren.Remove(this);
            m_parent = p;
            if (p != null) p.m_lstChildren.Add(this);
        }

        public void DetachChildren()
        {
            foreach (Transform child in m_lstChildren.ToArray()) child.SetParent(null);
        }

        // Finds a child by name or "a/b" path, inactive children too.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform found = null;
                foreach (Transform child in t.m_lstChildren)
                {
                    if (child.name == part) { found = child; break; }
                }
                if (found == null) return null;
                t = found;
            }
            return t;
        }

        internal void CopyLocal(Transform src)
        {
            m_v3LocalPosition = src.m_v3LocalPosition;
            m_qLocalRotation = src.m_qLocalRotation;
            m_v3LocalScale = src.m_v3LocalScale;
            if (this is RectTransform && src is RectTransform) ((RectTransform)this).sizeDelta = ((RectTransform)src).sizeDelta;
        }
        #endregion

        #region space
        public Vector3 localPosition { get { return m_v3LocalPosition; } set { m_v3LocalPosition = value; } }
        public Quaternion localRotation { get { return m_qLocalRotation; } set { m_qLocalRotation = value; } }
        public Vector3 localScale { get { return m_v3LocalScale; } set { m_v3LocalScale = value; } }

        public Vector3 position
        {
            get { return m_parent == null ? m_v3LocalPosition : m_parent.TransformPoint(m_v3LocalPosition); }
            set { m_v3LocalPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return m_parent == null ? m_qLocalRotation : m_parent.rotation * m_qLocalRotation; }
            set { m_qLocalRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }
        public Vector3 lossyScale
        {
            get { return m_parent == null ? m_v3LocalScale : Vector3.Scale(m_parent.lossyScale, m_v3LocalScale); }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return m_qLocalRotation.eulerAngles; } set { m_qLocalRotation = Quaternion.Euler(value); } }

        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = m_qLocalRotation * Vector3.Scale(m_v3LocalScale, p) + m_v3LocalPosition;
            return m_parent == null ? v : m_parent.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = m_parent == null ? p : m_parent.InverseTransformPoint(p);
            v = Quaternion.Inverse(m_qLocalRotation) * (v - m_v3LocalPosition);
            return new Vector3(Div(v.x, m_v3LocalScale.x), Div(v.y, m_v3LocalScale.y), Div(v.z, m_v3LocalScale.z));
        }

        // Space.Self (the default) moves along the transform's own axes.
        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }
        #endregion
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);

        internal void TakeOver(Transform old)
        {
            CopyLocal(old);
            m_parent = old.m_parent;
            if (m_parent != null) m_parent.m_lstChildren[m_parent.m_lstChildren.IndexOf(old)] = this;
            foreach (Transform child in old.m_lstChildren)
            {
                child.m_parent = this;
                m_lstChildren.Add(child);
            }
        }
    }
}
