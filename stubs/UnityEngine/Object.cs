// Stands in for part of the Unity engine: UnityEngine.Object, the base of everything the engine
// owns (its name, the "null once destroyed" test, Instantiate that clones a hierarchy, Destroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] string objectName = string.Empty;
        [NonSerialized] internal bool destroyed;

        public string name
        {
            get
            {
                Component c = this as Component;
                if (c != null && c.owner != null) return c.owner.name;
                return objectName;
            }
            set
            {
                Component c = this as Component;
                if (c != null && c.owner != null) c.owner.name = value;
                else objectName = value;
            }
        }

        // An object is "null" once it has been destroyed, as in Unity.
        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aLive = a, bLive = b;
            if (!aLive || !bLive) return aLive == bLive;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original);
        }

        // Carried out at the end of the frame (EngineHost.Frame), as Unity does: the object is "null"
        // from then on. The game destroys only textures, which have nothing else to free.
        public static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !EngineHost.toDestroy.Contains(obj)) EngineHost.toDestroy.Add(obj);
        }
    }

    // Instantiate: clones the whole hierarchy of a GameObject (or of a component's GameObject) with
    // every component; references to objects inside the cloned hierarchy point at their clones.
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static Object Clone(Object original)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)original).owner;

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> sources = new List<Component>();
            GameObject root = CloneTree(source, null, map, sources);
            root.name = source.name + "(Clone)";
            foreach (Component c in sources)
            {
                CopyFields(c, map[c], typeof(Component), map);
            }
            if (root.activeSelf) EngineHost.Activate(root);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map, List<Component> sources)
        {
            GameObject clone = new GameObject(source.name);
            clone.active = source.active;
            map[source] = clone;
            Transform st = source.transform, ct = clone.transform;
            map[st] = ct;
            ct.localPos = st.localPos;
            ct.localRot = st.localRot;
            ct.localScl = st.localScl;
            if (parent != null)
            {
                ct.parentT = parent;
                parent.children.Add(ct);
            }
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                clone.Attach(copy);
                map[c] = copy;
                sources.Add(c);
            }
            foreach (Transform child in st.children)
            {
                CloneTree(child.owner, ct, map, sources);
            }
            return clone;
        }

        // Copies the fields declared below 'stopAt' (Unity's serialized state); delegates and
        // [NonSerialized] engine bookkeeping keep the clone's own value.
        static void CopyFields(object source, object target, Type stopAt, Dictionary<object, object> map)
        {
            for (Type t = source.GetType(); t != null && t != stopAt && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsLiteral || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    object value;
                    if (Copy(f.GetValue(source), map, out value)) f.SetValue(target, value);
                }
            }
        }

        static bool Copy(object value, Dictionary<object, object> map, out object copy)
        {
            copy = value;
            if (value == null || value is string) return true;
            object mapped;
            if (map.TryGetValue(value, out mapped))
            {
                copy = mapped;
                return true;
            }
            if (value is Object) return true;
            if (value is Delegate) return false;
            Type type = value.GetType();
            if (type.IsArray)
            {
                Array source = (Array)value;
                Type element = type.GetElementType();
                if (type.GetArrayRank() > 1 || element.IsPrimitive || element.IsEnum || element.IsValueType && element.Namespace == "UnityEngine")
                {
                    copy = source.Clone();
                    map[value] = copy;
                    return true;
                }
                Array array = Array.CreateInstance(element, source.Length);
                map[value] = array;
                for (int i = 0; i < source.Length; i++)
                {
                    object item;
                    array.SetValue(Copy(source.GetValue(i), map, out item) ? item : source.GetValue(i), i);
                }
                copy = array;
                return true;
            }
            if (type.IsPrimitive || type.IsEnum || type.Namespace == "UnityEngine") return true;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                map[value] = list;
                foreach (object element in (IList)value)
                {
                    object item;
                    list.Add(Copy(element, map, out item) ? item : element);
                }
                copy = list;
                return true;
            }
            if (type.IsValueType)
            {
                if (type.Namespace != null && type.Namespace.StartsWith("System")) return true;
                copy = value;   // already a boxed copy: remap its fields in place
                CopyFields(value, copy, null, map);
                return true;
            }
            // Plain classes are copied field by field as Unity's serializer would; other collections
            // and framework classes are not serialized by Unity: the clone keeps its own.
            if (type.IsGenericType || type.Namespace != null && type.Namespace.StartsWith("System")) return false;
            object target;
            try
            {
                target = Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException)
            {
                target = RuntimeHelpers.GetUninitializedObject(type);
            }
            map[value] = target;
            CopyFields(value, target, null, map);
            copy = target;
            return true;
        }
    }
}
