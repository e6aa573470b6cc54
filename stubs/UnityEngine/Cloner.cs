// Stand-in for Unity's Instantiate (Unity engine): clones a GameObject hierarchy with its components, copying the
// serialized fields (public or [SerializeField]) and remapping references that point inside the cloned hierarchy to
// the clones (and the wires to their methods), then runs Awake and OnEnable. Other assets (materials, sprites ...) are
// copied member by member.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static bool Cloning;

        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            bool outer = Cloning;
            Cloning = true;
            GameObject clone;
            try
            {
                clone = CloneHierarchy(source, map);
                clone.name = source.name + "(Clone)";
                foreach (var pair in map.ToList())
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
                if (parent != null) clone.transform.SetParentSilently(parent);
                if (position.HasValue) { clone.transform.position = position.Value; clone.transform.rotation = rotation.Value; }
                else if (parent != null && worldPositionStays)
                {
                    clone.transform.position = source.transform.position; clone.transform.rotation = source.transform.rotation;
                }
            }
            finally { Cloning = outer; }
            if (!outer && clone.activeInHierarchy)
                foreach (Object o in map.Values)
                    if (o is MonoBehaviour b && b.gameObject.activeInHierarchy) EngineHost.AwakeAndEnable(b);
            return map[original];
        }

        static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name);
            map[source] = go;
            map[source.transform] = go.transform;
            go.tag = source.tag;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            ((RectTransform)go.transform).CopyRect((RectTransform)source.transform);
            foreach (Component c in source.components)
                if (!(c is Transform) && !c.destroyed)
                {
                    Component copy = go.AddComponent(c.GetType());
                    if (c is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
                    map[c] = copy;
                }
            foreach (Transform child in source.transform.children)
                CloneHierarchy(child.gameObject, map).transform.SetParentSilently(go.transform);
            if (!source.activeSelf) go.SetActive(false);
            return go;
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly)
                        yield return f;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in StubFields(from.GetType()).Concat(SerializedFields(from.GetType())))
                f.SetValue(to, CloneValue(f.GetValue(from), map, 0));
        }

        // The stand-in's own components (UI, renderers ...) copy all their fields.
        static IEnumerable<FieldInfo> StubFields(Type type)
        {
            for (Type t = type; t != null && t.Assembly == typeof(Object).Assembly && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly) yield return f;
        }

        static object CloneValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null || depth > 8) return value;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            // a wire to a method of a component inside the hierarchy calls the copy's method
            if (value is Delegate d && d.Target is Object target && map.TryGetValue(target, out Object copyTarget))
                return d.Method.CreateDelegate(d.GetType(), copyTarget);
            Type type = value.GetType();
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CloneValue(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) list.Add(CloneValue(item, map, depth + 1));
                return list;
            }
            if (type.IsClass && type != typeof(string) && type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type) && type.Assembly != typeof(object).Assembly)
            {
                object copy = Activator.CreateInstance(type, true);
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsInitOnly) f.SetValue(copy, CloneValue(f.GetValue(value), map, depth + 1));
                return copy;
            }
            return value;
        }
    }

    // Blank placeholders for the serialized references that a scene builder left unset, as a scene file would fill them:
    // GameObjects, transforms, the engine's and libraries' components, and assets; empty strings, arrays and lists.
    internal static class Placeholders
    {
        internal static void Fill(Component c)
        {
            if (c.destroyed || c.GetType().Assembly == typeof(Object).Assembly) return;
            foreach (FieldInfo f in Cloner.SerializedFields(c.GetType()))
            {
                if (f.GetValue(c) == null && Empty(f.FieldType) is object empty) { f.SetValue(c, empty); continue; }
                // a field hidden from the Inspector holds what the code sets at run time
                if (!typeof(Object).IsAssignableFrom(f.FieldType) || (Object)f.GetValue(c) != null || f.IsDefined(typeof(HideInInspector))) continue;
                Object blank = Make(f.FieldType, f.Name, c.transform);
                if (blank != null) f.SetValue(c, blank);
            }
        }

        // A serialized string, array or list that the builder left unset is empty, as in a scene; so is a serializable class.
        static object Empty(Type type)
        {
            if (type == typeof(string)) return "";
            if (type.IsArray && type.GetArrayRank() == 1) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
            if (type.IsClass && type.IsSerializable && !typeof(Object).IsAssignableFrom(type) && !typeof(Delegate).IsAssignableFrom(type)
                && !(type.Namespace ?? "").StartsWith("System") && type.GetConstructor(Type.EmptyTypes) != null) return Activator.CreateInstance(type);
            return null;
        }

        static Object Make(Type type, string name, Transform owner)
        {
            if (type == typeof(GameObject)) return Child(name, owner);
            if (typeof(Component).IsAssignableFrom(type))
            {
                // The game's own scripts are wired by the scene builder: a scene leaves the references that the code
                // finds at run time unset, and a blank copy of a manager would run its logic.
                if (type.IsAbstract || type.Assembly != typeof(Object).Assembly || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour)) return null;
                if (typeof(Transform).IsAssignableFrom(type)) return Child(name, owner).transform;
                return Child(name, owner).AddComponent(type);
            }
            if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
            var asset = (Object)Activator.CreateInstance(type);
            asset.name = name;
            asset.placeholder = true;
            return asset;
        }

        static GameObject Child(string name, Transform owner)
        {
            var go = new GameObject(name);
            go.transform.SetParentSilently(owner);
            return go;
        }
    }
}
