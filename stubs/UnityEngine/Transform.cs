// Stand-in for the Unity engine's Transform: the parent and children of a GameObject and its pose.
// World positions add up the parents' positions and scales; rotation is kept but not applied.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentField;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentField; }
            set { SetParent(value); }
        }

        public void SetParent(Transform value) { SetParent(value, true); }

        /// <summary>
        /// worldPositionStays is ignored and localPosition is kept as it was, so the world position
        /// can change. In Unity, true (the one-argument default) adjusts the local values to keep
        /// the world pose.
        /// </summary>
        public void SetParent(Transform value, bool worldPositionStays)
        {
            GameObject go = gameObject;
            SetParentRaw(value);
            if (value == null && !go.asset) Engine.AddRoot(go);
            else Engine.RemoveRoot(go);
            if (value != null && value.gameObject.asset) foreach (GameObject g in Walk()) g.asset = true;
            Engine.RefreshActive(go);
        }

        internal void SetParentRaw(Transform value)
        {
            if (parentField != null) parentField.children.Remove(this);
            parentField = value;
            if (value != null) value.children.Add(this);
        }

        internal void CopyPose(Transform src)
        {
            localPosition = src.localPosition;
            localScale = src.localScale;
            localRotation = src.localRotation;
        }

        internal IEnumerable<GameObject> Walk()
        {
            yield return gameObject;
            foreach (Transform c in children.ToArray())
                foreach (GameObject g in c.Walk()) yield return g;
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Vector3 position
        {
            get { return parentField == null ? localPosition : parentField.TransformPoint(localPosition); }
            set { localPosition = parentField == null ? value : parentField.InverseTransformPoint(value); }
        }

        public Vector3 lossyScale
        {
            get { return parentField == null ? localScale : Vector3.Scale(parentField.lossyScale, localScale); }
        }

        /// <summary>
        /// rotation and eulerAngles return and set the local rotation here, unlike Unity, where
        /// they are in world space and include the parents' rotations.
        /// </summary>
        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 eulerAngles { get { return localEulerAngles; } set { localEulerAngles = value; } }

        public Vector3 TransformPoint(Vector3 p) { return position + Vector3.Scale(lossyScale, p); }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, d = p - position;
            return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
        }


        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform found = null;
                foreach (Transform c in t.children)
                    if (c.gameObject.name == part && !c.gameObject.destroyed) { found = c; break; }
                if (found == null) return null;
                t = found;
            }
            return t;
        }

        public Transform FindChild(string path) { return Find(path); }



        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        internal T GetComponentInChildren<T>()
        {
            foreach (GameObject go in Walk())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (!c.destroyed && c is T t) return t;
            }
            return default(T);
        }

        internal T[] GetComponentsInChildren<T>(bool includeInactive, bool deep = true)
        {
            var list = new List<T>();
            foreach (GameObject go in deep ? Walk() : new[] { gameObject })
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (!c.destroyed && c is T t) list.Add(t);
            }
            return list.ToArray();
        }
    }
}
