// Stand-in for the Unity engine (UnityEngine); renders nothing.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
	/// <summary>Builds GameObjects from prefab JSON: an object's "name" and "children", its components
	/// by short type name, public fields set by their type, component fields as paths or new child objects.</summary>
	internal sealed class Prefab {
		static Dictionary<string, Type> componentTypes = new Dictionary<string, Type>();
		static readonly JsonSerializerOptions plainOptions = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };

		GameObject root;
		List<Assignment> assignments = new List<Assignment>();

		internal static GameObject LoadAsset(string json, string defaultName){
			JsonElement template;
			using(JsonDocument document = JsonDocument.Parse(json)){
				template = document.RootElement.Clone();
			}
			Engine.buildingAsset = true;
			GameObject asset = new Prefab().Build(template, defaultName);
			Engine.buildingAsset = false;
			asset.template = template;
			return asset;
		}

		internal static GameObject Instantiate(GameObject prefab){
			Engine.BeginDefer();
			// The clone is rebuilt from the JSON read at load, so changes made to the loaded
			// prefab afterwards do not reach it, unlike Unity, whose Instantiate copies the
			// original as it currently stands.
			GameObject clone = new Prefab().Build(prefab.template.Value, prefab.name);
			clone.name = prefab.name + "(Clone)";
			Engine.EndDefer();
			return clone;
		}

		GameObject Build(JsonElement json, string defaultName){
			CreateObject(json, null, defaultName, null);
			for(int i = 0; i < assignments.Count; i++){
				Assignment assignment = assignments[i];
				object value = Convert(assignment.json, MemberType(assignment.member), assignment.target.gameObject, assignment.member.Name);
				SetMember(assignment.target, assignment.member, value);
			}
			return root;
		}

		GameObject CreateObject(JsonElement json, Transform parent, string defaultName, Type mainType){
			JsonElement property;
			GameObject go = new GameObject(json.TryGetProperty("name", out property) ? property.GetString() : defaultName);
			if(root == null){
				root = go;
			}
			go.transform.parent = parent;
			Component main = mainType == null ? null : go.AddComponent(mainType);
			foreach(JsonProperty entry in json.EnumerateObject()){
				if(entry.Name == "name" || entry.Name == "children"){
					continue;
				}
				MemberInfo member = main == null ? null : Member(mainType, entry.Name, false);
				if(member != null){
					Queue(main, member, entry.Value);
					continue;
				}
				Type type = ComponentType(entry.Name);
				if(type == null){
					throw new FormatException("Prefab object " + go.name + ": " + entry.Name + " is neither a field nor a component type");
				}
				Component component = type == typeof(Transform) ? go.transform : go.AddComponent(type);
				foreach(JsonProperty field in entry.Value.EnumerateObject()){
					Queue(component, Member(type, field.Name, false), field.Value);
				}
			}
			if(json.TryGetProperty("children", out property)){
				foreach(JsonElement child in property.EnumerateArray()){
					CreateObject(child, go.transform, "GameObject", null);
				}
			}
			return go;
		}

		void Queue(Component target, MemberInfo member, JsonElement json){
			if(member == null){
				throw new FormatException("Prefab: unknown public field on " + target.GetType().Name + " in " + json.GetRawText());
			}
			Assignment assignment = new Assignment();
			assignment.target = target;
			assignment.member = member;
			assignment.json = json;
			assignments.Add(assignment);
		}

		object Convert(JsonElement json, Type type, GameObject host, string fieldName){
			if(json.ValueKind == JsonValueKind.Null){
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			}
			if(type == typeof(Color)){
				return Numbers(json);
			}
			if(type.IsArray){
				Type elementType = type.GetElementType();
				Array array = Array.CreateInstance(elementType, json.GetArrayLength());
				int i = 0;
				foreach(JsonElement element in json.EnumerateArray()){
					array.SetValue(Convert(element, elementType, host, fieldName + i), i);
					i++;
				}
				return array;
			}
			if(type == typeof(GameObject) || type == typeof(Transform) || typeof(Component).IsAssignableFrom(type)){
				return Reference(json, type, host, fieldName);
			}
			if(typeof(Object).IsAssignableFrom(type)){
				return Asset(json, type);
			}
			if(json.ValueKind == JsonValueKind.Object){
				object value = Activator.CreateInstance(type);
				foreach(JsonProperty field in json.EnumerateObject()){
					MemberInfo member = Member(type, field.Name, false);
					if(member == null){
						throw new FormatException("Prefab: " + type.Name + " has no public field " + field.Name);
					}
					SetMember(value, member, Convert(field.Value, MemberType(member), host, field.Name));
				}
				return value;
			}
			return JsonSerializer.Deserialize(json.GetRawText(), type, plainOptions);
		}

		object Reference(JsonElement json, Type type, GameObject host, string fieldName){
			GameObject go;
			if(json.ValueKind == JsonValueKind.String){
				string path = json.GetString();
				Transform found = path.Length == 0 ? root.transform : root.transform.Find(path);
				if(found == null){
					throw new FormatException("Prefab " + root.name + " has no object at " + path);
				}
				go = found.gameObject;
			}else{
				Type mainType = type == typeof(GameObject) || type == typeof(Transform) ? null : type;
				go = CreateObject(json, host.transform, fieldName, mainType);
			}
			if(type == typeof(GameObject)){
				return go;
			}
			Component component = go.GetComponent(type);
			if(component == null){
				throw new FormatException("Prefab object " + Engine.PathOf(go) + " has no " + type.Name);
			}
			return component;
		}

		object Asset(JsonElement json, Type type){
			// Each field gets its own new asset carrying only a name or the listed fields, so two
			// fields naming the same texture hold different objects, unlike Unity, where both
			// refer to one asset.
			Object asset = (Object)Activator.CreateInstance(type, true);
			if(json.ValueKind == JsonValueKind.String){
				asset.name = json.GetString();
				return asset;
			}
			foreach(JsonProperty field in json.EnumerateObject()){
				MemberInfo member = Member(type, field.Name, true);
				if(member == null){
					throw new FormatException("Prefab: " + type.Name + " has no field " + field.Name);
				}
				SetMember(asset, member, Convert(field.Value, MemberType(member), null, field.Name));
			}
			return asset;
		}

		static object Numbers(JsonElement json){
			float[] n = new float[4];
			n[3] = 1f;
			int i = 0;
			foreach(JsonElement element in json.EnumerateArray()){
				n[i++] = element.GetSingle();
			}
			return new Color(n[0], n[1], n[2], n[3]);
		}

		/// <summary>
		/// Public properties with a setter are filled as well as public fields that are not
		/// readonly, unlike Unity's serializer, which fills fields only, private ones too when
		/// marked SerializeField.
		/// </summary>
		static MemberInfo Member(Type type, string name, bool nonPublic){
			BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | (nonPublic ? BindingFlags.NonPublic : 0);
			for(Type t = type; t != null; t = t.BaseType){
				FieldInfo field = t.GetField(name, flags | BindingFlags.DeclaredOnly);
				if(field != null && !field.IsInitOnly){
					return field;
				}
				PropertyInfo property = t.GetProperty(name, flags | BindingFlags.DeclaredOnly);
				if(property != null && property.GetSetMethod(nonPublic) != null){
					return property;
				}
			}
			return null;
		}

		static Type MemberType(MemberInfo member){
			FieldInfo field = member as FieldInfo;
			return field != null ? field.FieldType : ((PropertyInfo)member).PropertyType;
		}

		static void SetMember(object target, MemberInfo member, object value){
			FieldInfo field = member as FieldInfo;
			if(field != null){
				field.SetValue(target, value);
			}else{
				((PropertyInfo)member).SetValue(target, value);
			}
		}

		static Type ComponentType(string name){
			Type found;
			if(componentTypes.TryGetValue(name, out found)){
				return found;
			}
			foreach(Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()){
				Type[] types;
				try{
					types = assembly.GetTypes();
				}catch(ReflectionTypeLoadException e){
					types = e.Types;
				}
				foreach(Type type in types){
					if(found == null && type != null && type.Name == name && !type.IsAbstract && typeof(Component).IsAssignableFrom(type)){
						found = type;
					}
				}
			}
			if(found != null){
				componentTypes[name] = found;
			}
			return found;
		}

		class Assignment {
			public Component target;
			public MemberInfo member;
			public JsonElement json;
		}
	}
}
