// Stand-in for the Unity engine (field serialization for Instantiate and assets): not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
    internal static class Serial
    {
        private static readonly Assembly s_engine = typeof(Object).Assembly;
        private static readonly Dictionary<Type, List<FieldInfo>> s_fields = new Dictionary<Type, List<FieldInfo>>();

        internal static object New(Type t)
        {
            if (t == typeof(Color))
            {
                return new Color(0f, 0f, 0f, 1f);
            }
            try
            {
                return Activator.CreateInstance(t, true);
            }
            catch (MissingMethodException)
            {
                return RuntimeHelpers.GetUninitializedObject(t);
            }
        }

        internal static List<FieldInfo> Fields(Type type)
        {
            if (s_fields.TryGetValue(type, out List<FieldInfo> list))
            {
                return list;
            }
            list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && !IsCoreBase(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    bool named = f.IsPublic || f.IsDefined(typeof(SerializeField), false) || f.DeclaringType.Assembly == s_engine;
                    if (named && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && IsSerializable(f.FieldType))
                    {
                        list.Add(f);
                    }
                }
            }
            s_fields[type] = list;
            return list;
        }

        private static bool IsCoreBase(Type t) =>
            t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
            || t == typeof(ScriptableObject) || t == typeof(Transform) || t == typeof(GameObject);

        private static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            // A one-dimensional array or a List is accepted even when its elements are arrays or
            // lists. Unity's serializer skips such nested collections.
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            }
            if (t.IsGenericType)
            {
                return t.GetGenericTypeDefinition() == typeof(List<>) && IsSerializable(t.GetGenericArguments()[0]);
            }
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t.Assembly == typeof(object).Assembly)
            {
                return false;
            }
            return (t.Assembly == s_engine && t.IsValueType) || t.IsDefined(typeof(SerializableAttribute), false);
        }

        internal static object Copy(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null)
            {
                return null;
            }
            if (v is Object o)
            {
                return map != null && map.TryGetValue(o, out Object mapped) ? mapped : o;
            }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is decimal)
            {
                return v;
            }
            if (depth > 10)
            {
                return null;
            }
            if (v is Array a)
            {
                Array r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    r.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
                }
                return r;
            }
            if (v is IList list)
            {
                var r = (IList)New(t);
                foreach (object e in list)
                {
                    r.Add(Copy(e, map, depth + 1));
                }
                return r;
            }
            object n = New(t);
            CopyFields(v, n, map, depth + 1);
            return n;
        }

        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in Fields(src.GetType()))
            {
                f.SetValue(dst, Copy(f.GetValue(src), map, depth));
            }
        }

        internal static object Read(JsonElement e, Type t, string name)
        {
            if (e.ValueKind == JsonValueKind.Null || e.ValueKind == JsonValueKind.Undefined)
            {
                return t.IsValueType ? New(t) : null;
            }
            if (t == typeof(string))
            {
                return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            }
            if (t.IsEnum)
            {
                return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString(), true) : Enum.ToObject(t, e.GetInt64());
            }
            if (t == typeof(bool))
            {
                return e.ValueKind == JsonValueKind.True || (e.ValueKind == JsonValueKind.Number && e.GetDouble() != 0)
                    || (e.ValueKind == JsonValueKind.String && bool.Parse(e.GetString()));
            }
            if (t.IsPrimitive || t == typeof(decimal))
            {
                string text = e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
                return t == typeof(float) || t == typeof(double) || t == typeof(decimal)
                    ? Convert.ChangeType(double.Parse(text, CultureInfo.InvariantCulture), t, CultureInfo.InvariantCulture)
                    : Convert.ChangeType(long.Parse(text, CultureInfo.InvariantCulture), t, CultureInfo.InvariantCulture);
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                return ReadObject(e, t, name);
            }
            if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type item = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var items = new List<object>();
                foreach (JsonElement x in e.EnumerateArray())
                {
                    items.Add(Read(x, item, name));
                }
                IList r = t.IsArray ? Array.CreateInstance(item, items.Count) : (IList)New(t);
                for (int i = 0; i < items.Count; i++)
                {
                    if (t.IsArray)
                    {
                        r[i] = items[i];
                    }
                    else
                    {
                        r.Add(items[i]);
                    }
                }
                return r;
            }
            if (!IsSerializable(t))
            {
                return null;
            }
            object o = New(t);
            Fill(o, e);
            return o;
        }

        private static void Complete(object target, int depth)
        {
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                Type t = f.FieldType;
                if (f.GetValue(target) != null || typeof(Object).IsAssignableFrom(t))
                {
                    continue;
                }
                if (t == typeof(string))
                {
                    f.SetValue(target, "");
                }
                else if (t.IsArray)
                {
                    f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                }
                else if (t.IsGenericType)
                {
                    f.SetValue(target, New(t));
                }
                else if (!t.IsValueType && depth < 7)
                {
                    object o = New(t);
                    Complete(o, depth + 1);
                    f.SetValue(target, o);
                }
            }
        }

        private static object ReadObject(JsonElement e, Type t, string name)
        {
            if (e.ValueKind == JsonValueKind.String && typeof(ScriptableObject).IsAssignableFrom(t))
            {
                return Resources.Load(e.GetString(), t);
            }
            if (t.IsAbstract)
            {
                return null;
            }
            Object o;
            if (e.ValueKind == JsonValueKind.String)
            {
                name = e.GetString();
            }
            if (typeof(ScriptableObject).IsAssignableFrom(t))
            {
                o = (Object)New(t);
            }
            else if (typeof(GameObject).IsAssignableFrom(t) || typeof(Component).IsAssignableFrom(t))
            {
                GameObject go = EngineStandIn.Host.Prefab(name);
                o = t == typeof(GameObject) ? go : go.AddComponent(t);
            }
            else
            {
                o = (Object)New(t);
            }
            o.name = name;
            if (e.ValueKind == JsonValueKind.Object)
            {
                Fill(o, e);
            }
            (o as ScriptableObject)?.Enable();
            return o;
        }

        private static void Fill(object target, JsonElement obj)
        {
            if (obj.ValueKind != JsonValueKind.Object)
            {
                return;
            }
            List<FieldInfo> fields = Fields(target.GetType());
            foreach (JsonProperty p in obj.EnumerateObject())
            {
                FieldInfo f = fields.Find(x => x.Name == p.Name);
                if (f != null)
                {
                    f.SetValue(target, Read(p.Value, f.FieldType, p.Name));
                }
                else if (p.Name == "name" && target is Object o)
                {
                    o.name = p.Value.GetString();
                }
                else
                {
                    Debug.LogWarning("Resources: " + target.GetType().Name + " has no serialized field '" + p.Name + "'");
                }
            }
            Complete(target, 0);
        }
    }

    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool setPose, Vector3 position, Quaternion rotation)
        {
            if (Object.IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Serial.New(so.GetType());
                Serial.CopyFields(so, copy, null, 0);
                copy.name = so.name + "(Clone)";
                copy.Enable();
                return copy;
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root;
            World.Building = true;
            try
            {
                root = CloneTree(source, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component && !(pair.Key is Transform))
                    {
                        Serial.CopyFields(pair.Key, pair.Value, map, 0);
                    }
                }
            }
            finally
            {
                World.Building = false;
            }
            root.name = source.name + "(Clone)";
            Transform t = root.transform;
            if (parent != null)
            {
                t.parentT = parent;
                parent.children.Add(t);
            }
            else
            {
                t.lp = source.transform.position;
                t.lr = source.transform.rotation;
                t.ls = source.transform.lossyScale;
            }
            if (setPose)
            {
                t.position = position;
                t.rotation = rotation;
            }
            World.Sync(root);
            return original is GameObject ? root : map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, activeSelfFlag = source.activeSelfFlag };
            map[source] = go;
            Transform st = source.transform;
            Transform t = st is RectTransform ? go.transform.ToRect() : go.transform;
            if (t is RectTransform rt)
            {
                rt.sizeDelta = ((RectTransform)st).sizeDelta;
            }
            t.lp = st.lp;
            t.lr = st.lr;
            t.ls = st.ls;
            map[st] = t;
            foreach (Component c in source.components)
            {
                if (!(c is Transform) && !c.destroyed)
                {
                    var n = (Component)Serial.New(c.GetType());
                    if (n is Behaviour b)
                    {
                        b.enabledFlag = ((Behaviour)c).enabledFlag;
                    }
                    go.Attach(n);
                    map[c] = n;
                }
            }
            foreach (Transform child in st.children)
            {
                Transform ct = CloneTree(child.go, map).transform;
                ct.parentT = t;
                t.children.Add(ct);
            }
            return go;
        }
    }
}
