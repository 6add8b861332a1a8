// Stand-in for the Unity engine: JsonUtility. Hands on to System.Text.Json over the fields Unity
// serializes: public fields and [SerializeField] private ones, not properties nor [NonSerialized].
using System;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { FieldsOnly } },
        };

        static void FieldsOnly(JsonTypeInfo info)
        {
            // Dictionaries, collections and top-level arrays are left to System.Text.Json and
            // written out in full, unlike Unity, which skips dictionaries and gives "{}" for an
            // array.
            if (info.Kind != JsonTypeInfoKind.Object) return;
            for (int i = info.Properties.Count - 1; i >= 0; i--)
            {
                var member = info.Properties[i].AttributeProvider as MemberInfo;
                if (member is PropertyInfo || (member != null && member.IsDefined(typeof(NonSerializedAttribute), true)))
                    info.Properties.RemoveAt(i);
            }
            foreach (var f in info.Type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                if (!f.IsDefined(typeof(SerializeField), true)) continue;
                var p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
                p.Get = f.GetValue;
                p.Set = f.SetValue;
                info.Properties.Add(p);
            }
        }

        public static string ToJson(object obj) { return obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), s_Options); }

        // MapJsonController reads the map JSON back.
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, s_Options); }
    }
}
