// Stand-in for the Unity engine (UnityEngine.Transform, RectTransform): not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Vector3 lp;
        internal Quaternion lr = Quaternion.identity;
        internal Vector3 ls = Vector3.one;
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();

        internal Transform()
        {
        }

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }

        public Vector3 position
        {
            get => parentT == null ? lp : parentT.TransformPoint(lp);
            set => lp = parentT == null ? value : parentT.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentT == null ? lr : Quaternion.Mul(parentT.rotation, lr);
            set => lr = parentT == null ? value : Quaternion.Mul(Quaternion.Inverse(parentT.rotation), value);
        }

        public Vector3 lossyScale => parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls);

        public Vector3 forward
        {
            get => rotation * Vector3.forward;
            set => rotation = Quaternion.LookRotation(value);
        }

        public Transform parent
        {
            get => parentT;
            set => SetParent(value);
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            for (Transform t = parent; t != null; t = t.parentT)
            {
                if (t == this)
                {
                    Debug.LogError("SetParent: a transform cannot be its own ancestor");
                    return;
                }
            }
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            if (parentT != null)
            {
                go.scene = Root.go.scene;
                parentT.children.Remove(this);
            }
            parentT = parent;
            parent?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                ls = parent == null ? scale : Vector3.Divide(scale, parent.lossyScale);
            }
            World.Sync(go);
        }

        public void SetAsLastSibling()
        {
            if (parentT != null)
            {
                parentT.children.Remove(this);
                parentT.children.Add(this);
            }
        }

        public void Rotate(Vector3 eulerAngles)
        {
            lr = Quaternion.Mul(lr, Quaternion.Euler(eulerAngles));
        }

        internal Transform Root => parentT == null ? this : parentT.Root;

        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = lp + lr * Vector3.Scale(ls, p);
            return parentT == null ? local : parentT.TransformPoint(local);
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = parentT == null ? p : parentT.InverseTransformPoint(p);
            return Vector3.Divide(Quaternion.Inverse(lr) * (q - lp), ls);
        }

        internal RectTransform ToRect()
        {
            if (this is RectTransform r)
            {
                return r;
            }
            var rt = new RectTransform { go = go, lp = lp, lr = lr, ls = ls, parentT = parentT, children = children };
            if (parentT != null)
            {
                parentT.children[parentT.children.IndexOf(this)] = rt;
            }
            foreach (Transform child in children)
            {
                child.parentT = rt;
            }
            go.components[0] = rt;
            destroyed = true;
            return rt;
        }
    }

    public sealed class RectTransform : Transform
    {
        internal RectTransform()
        {
        }

        /// <summary>
        /// Unity measures anchoredPosition from the anchor reference point, but this stub has no
        /// anchors or pivot, so it reads and writes the x and y of localPosition.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => new Vector2(lp.x, lp.y);
            set => lp = new Vector3(value.x, value.y, lp.z);
        }

        /// <summary>
        /// This is only a stored value with no effect here; in Unity, setting sizeDelta resizes the
        /// rect, which this stub does not model.
        /// </summary>
        public Vector2 sizeDelta { get; set; }
    }
}
