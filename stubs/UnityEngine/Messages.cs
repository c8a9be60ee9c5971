// Stand-in for the Unity engine (UnityEngine); renders nothing.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Calls methods by name as Unity's messages do: private and inherited ones too.</summary>
	internal static class Messages {
		static Dictionary<Type, Dictionary<string, MethodInfo>> cache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		internal static MethodInfo Find(Type type, string name, int argCount = 0){
			Dictionary<string, MethodInfo> methods;
			if(!cache.TryGetValue(type, out methods)){
				methods = new Dictionary<string, MethodInfo>();
				cache[type] = methods;
			}
			string key = name + "/" + argCount;
			MethodInfo found;
			if(methods.TryGetValue(key, out found)){
				return found;
			}
			for(Type t = type; t != null && found == null; t = t.BaseType){
				foreach(MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)){
					if(method.Name == name && method.GetParameters().Length == argCount && !method.IsGenericMethodDefinition){
						found = method;
						break;
					}
				}
			}
			methods[key] = found;
			return found;
		}

		internal static bool Send(MonoBehaviour target, string name, params object[] args){
			MethodInfo method = Find(target.GetType(), name, args.Length);
			if(method == null){
				return false;
			}
			Call(target, method, args);
			return true;
		}

		internal static object Call(object target, MethodInfo method, params object[] args){
			return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}
}
