using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using MIVEFEN.Rater.Standard;
using MIVEFEN.Rater.Test02;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, in this process: a fresh PlayerPrefs file per test, and a
/// restart that keeps it (engine, game and plug-in statics back to their start values).
/// </summary>
public static class Session
{
	public static string Start(){
		string path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", path);
		return Restart();
	}

	public static string Restart(){
		Engine.Reset();
		ResetStatics();
		return Program.Start();
	}

	/// <summary>Runs the commands and returns the last screen.</summary>
	public static string Do(params string[] commands){
		string screen = null;
		foreach(string command in commands){
			screen = Program.Command(command);
		}
		return screen;
	}

	/// <summary>The start screen with the privacy policy closed and the loader gone.</summary>
	public static string StartInMenu(){
		Start();
		return Do("back");
	}

	static Dictionary<FieldInfo, object> startValues;

	/// <summary>Takes the start values of the game's and the plug-ins' statics once, before any test.</summary>
	[ModuleInitializer]
	internal static void TakeStartValues(){
		startValues = new Dictionary<FieldInfo, object>();
		foreach(FieldInfo field in StaticFields()){
			startValues[field] = field.GetValue(null);
		}
	}

	static void ResetStatics(){
		foreach(FieldInfo field in StaticFields()){
			object value = field.GetValue(null);
			if(value is IList && !(value is Array)){
				((IList)value).Clear();
			}else if(value is IDictionary){
				((IDictionary)value).Clear();
			}else if(!field.IsInitOnly){
				field.SetValue(null, startValues[field]);
			}
		}
	}

	static List<FieldInfo> StaticFields(){
		List<Type> types = new List<Type>(typeof(Global).Assembly.GetTypes());
		types.AddRange(typeof(Engine).Assembly.GetTypes());
		types.Add(typeof(StandardRaterBase<Rater>));
		List<FieldInfo> fields = new List<FieldInfo>();
		foreach(Type type in types){
			if(type.Namespace != "UnityEngine" && !type.ContainsGenericParameters){
				foreach(FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)){
					if(!field.IsLiteral){
						fields.Add(field);
					}
				}
			}
		}
		return fields;
	}
}
