// Stand-in for Unity's JsonUtility: System.Text.Json over serialized fields only (public or [SerializeField]), no properties.
using System;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { FieldsOnly } }
        };

        static void FieldsOnly(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object)
            {
                return;
            }
            info.Properties.Clear();
            foreach (FieldInfo f in Cloner.SerializedFields(info.Type))
            {
                FieldInfo field = f;
                JsonPropertyInfo p = info.CreateJsonPropertyInfo(field.FieldType, field.Name);
                p.Get = obj => field.GetValue(obj);
                p.Set = (obj, value) => field.SetValue(obj, value);
                info.Properties.Add(p);
            }
            if (info.CreateObject == null && !info.Type.IsAbstract)
            {
                Type t = info.Type;
                info.CreateObject = () => Cloner.Create(t);
            }
        }

        public static string ToJson(object obj)
        {
            return obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        /// <summary>
        /// Any type is accepted here, including arrays and primitives at the top level. Unity's
        /// FromJson rejects these.
        /// </summary>
        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }
}
