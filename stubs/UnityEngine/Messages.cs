// Stand-in for the Unity engine (UnityEngine); renders nothing.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Calls methods without parameters by name as Unity's messages do: private and inherited ones too.</summary>
	internal static class Messages {
		static Dictionary<Type, Dictionary<string, MethodInfo>> cache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		internal static MethodInfo Find(Type type, string name){
			Dictionary<string, MethodInfo> methods;
			if(!cache.TryGetValue(type, out methods)){
				methods = new Dictionary<string, MethodInfo>();
				cache[type] = methods;
			}
			MethodInfo found;
			if(methods.TryGetValue(name, out found)){
				return found;
			}
			for(Type t = type; t != null && found == null; t = t.BaseType){
				foreach(MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)){
					if(method.Name == name && method.GetParameters().Length == 0 && !method.IsGenericMethodDefinition){
						found = method;
						break;
					}
				}
			}
			methods[name] = found;
			return found;
		}

		internal static bool Send(MonoBehaviour target, string name){
			MethodInfo method = Find(target.GetType(), name);
			if(method == null){
				return false;
			}
			Call(target, method);
			return true;
		}

		internal static object Call(object target, MethodInfo method){
			return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}
