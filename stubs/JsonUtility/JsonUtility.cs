// Stands in for Unity's UnityEngine.JsonUtility: hands on to Newtonsoft.Json with Unity's rules:
// an object's public and [SerializeField] fields (base class first; not readonly or
// [NonSerialized] ones), no properties, and dictionaries are not serialized (they come out as {}).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new FieldsOnly() };

        public static string ToJson(object obj) => obj == null ? "" : JsonConvert.SerializeObject(obj, settings);

        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, settings);

        class FieldsOnly : DefaultContractResolver
        {
            protected override JsonContract CreateContract(Type type) =>
                typeof(IDictionary).IsAssignableFrom(type) ? CreateObjectContract(type) : base.CreateContract(type);

            /// <summary>
            /// Fields of a class type are written in this stub whether or not that class is marked
            /// [Serializable], unlike Unity, which skips fields whose class lacks the attribute.
            /// </summary>
            protected override List<MemberInfo> GetSerializableMembers(Type type)
            {
                var chain = new List<Type>();
                for (var t = type; t != null && t != typeof(object); t = t.BaseType) chain.Insert(0, t);
                return chain.SelectMany(t => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    .Where(f => !f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                    .Cast<MemberInfo>().ToList();
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                property.Readable = property.Writable = true;
                return property;
            }
        }
    }
}
