// Stand-in for Unity's Transform and RectTransform. Positions are kept in world space; moving a
// transform moves its children by the same amount. Rotation is not passed on to children.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Vector3 _position;
        Transform _parent;
        internal List<Transform> children = new List<Transform>();
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            get { return _position; }
            set { Shift(value - _position); }
        }

        void Shift(Vector3 delta)
        {
            _position += delta;
            foreach (Transform child in children) child.Shift(delta);
        }

        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (_parent != null) _parent.children.Remove(this);
                _parent = value;
                if (value != null) value.children.Add(this);
            }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>
        /// Only direct children are compared by whole name; unlike Unity's Transform.Find, a "/" in
        /// the name is not read as a path.
        /// </summary>
        public Transform FindChild(string childName)
        {
            foreach (Transform child in children) if (child.name == childName) return child;
            return null;
        }

        public void Rotate(Vector3 euler) { rotation = Quaternion.Euler(rotation.eulerAngles + euler); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public void LookAt(Vector3 target) { rotation = Quaternion.LookRotation(target - position); }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }
}
