// Stand-in for the game engine's UnityEngine API (plain, not an engine): the transform hierarchy and its maths.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Each transform stores its local position, rotation and scale with its parent and an ordered
    /// child list, and works out world values by walking up the parents on each read. A transform
    /// with no parent sits in the host's root list unless its object is an asset. SetParent keeps
    /// the world pose by default. Scale is put back as a per-axis ratio to the parent's lossy
    /// scale, and Div turns any zero axis into zero rather than failing.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        [SerializeField] Vector3 lp;
        [SerializeField] Quaternion lr = Quaternion.identity;
        [SerializeField] Vector3 ls = Vector3.one;
        Transform par;
        internal readonly List<Transform> kids = new List<Transform>();

        public Vector3 localPosition
        {
            get { return lp; }
            set { lp = value; }
        }

        public Quaternion localRotation
        {
            get { return lr; }
            set { lr = value; }
        }

        public Vector3 localScale
        {
            get { return ls; }
            set { ls = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return lr.eulerAngles; }
            set { lr = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return par == null ? lp : par.TransformPoint(lp); }
            set { lp = par == null ? value : par.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return par == null ? lr : par.rotation * lr; }
            set { lr = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale => par == null ? ls : Vector3.Scale(par.lossyScale, ls);

        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 right => rotation * Vector3.right;

        public Vector3 up => rotation * Vector3.up;

        public Transform parent
        {
            get { return par; }
            set { SetParent(value); }
        }

        public Transform root => par == null ? this : par.root;

        public int childCount => kids.Count;

        public Transform GetChild(int index) => kids[index];

        public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();

        List<Transform> Siblings => par != null ? par.kids : gameObject.asset ? null : EngineHost.roots;

        internal void Attach(Transform p)
        {
            Siblings?.Remove(this);
            par = p;
            Siblings?.Add(this);
        }

        internal void Detach()
        {
            Siblings?.Remove(this);
            par = null;
            gameObject.asset = true;
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            if (p == par)
            {
                return;
            }
            for (Transform t = p; t != null; t = t.par)
            {
                if (t == this)
                {
                    Debug.LogError("Can't parent '" + name + "' under itself.");
                    return;
                }
            }
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            Attach(p);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                ls = p == null ? scale : Div(scale, p.lossyScale);
            }
            gameObject.Refresh();
        }

        public int GetSiblingIndex() => Siblings.IndexOf(this);

        public void SetSiblingIndex(int index)
        {
            List<Transform> list = Siblings;
            list.Remove(this);
            list.Insert(Mathf.Clamp(index, 0, list.Count), this);
        }


        // A direct child by name, or a path of names split by '/'.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.kids.Find(k => k.name == part);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }

        public Transform FindChild(string n) => Find(n);

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 w = lp + lr * Vector3.Scale(ls, p);
            return par == null ? w : par.TransformPoint(w);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 l = par == null ? p : par.InverseTransformPoint(p);
            return Div(Quaternion.Inverse(lr) * (l - lp), ls);
        }



        public Vector3 InverseTransformVector(Vector3 v)
        {
            Vector3 l = par == null ? v : par.InverseTransformVector(v);
            return Div(Quaternion.Inverse(lr) * l, ls);
        }

        static Vector3 Div(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }

        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d != Vector3.zero)
            {
                rotation = Quaternion.LookRotation(d);
            }
        }

        // In the object's own axes.
        public void Rotate(Vector3 eulers) => lr = lr * Quaternion.Euler(eulers);

        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));

    }

    // Every object's transform; anchors and pivot sit at the parent's centre, so anchoredPosition is the local x/y.
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
