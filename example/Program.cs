using System;
using System.Globalization;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// Does Unity's part: builds the first scene, registers the others, runs frames, turns the
/// commands read from standard input into touches, keys and time, and prints the screen.
/// </summary>
public static class Program
{
	const float frameTime = 1f / 30f;

	public static void Main(){
		Console.WriteLine(Start());
		string line;
		while(!Engine.QuitRequested && (line = Console.ReadLine()) != null){
			if(line.Trim().Length == 0){
				continue;
			}
			Console.WriteLine("> " + line);
			Console.WriteLine(Command(line));
		}
	}

	public static string Start(){
		Engine.RegisterScene("Loader", LoaderScene.Build);
		Engine.RegisterScene("Menu", MenuScene.Build);
		Engine.RegisterScene("Track1", RaceScene.Build);
		Engine.RegisterScene("Track2", RaceScene.Build);
		Engine.LoadScene("Loader");
		Engine.Run(1f);
		return Screen();
	}

	public static string Command(string line){
		string[] words = line.Trim().Split(' ');
		if(words[0] == "tap" && words.Length > 1){
			if(!Tap(words[1])){
				return "nothing to tap at " + words[1];
			}
		}else if(words[0] == "back"){
			Input.PressKey(KeyCode.Escape);
			// The key is read in the next frame, so the second of frames starts after it.
			Engine.Frame(frameTime);
		}else if(words[0] == "wait" && words.Length > 1){
			Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
		}else if(words[0] == "suspend" && words.Length > 1){
			// The app in the background: the clock runs on with no frames.
			Engine.ApplicationPause(true);
			Thread.Sleep(TimeSpan.FromSeconds(double.Parse(words[1], CultureInfo.InvariantCulture)));
			Engine.ApplicationPause(false);
		}else if(!RaceScene.Command(words)){
			return "unknown command: " + line;
		}
		Engine.Run(1f);
		return Screen();
	}

	/// <summary>Runs frames paced by the wall clock, so timers on DateTime.Now run out as a waiting user sees.</summary>
	static void Wait(float seconds){
		DateTime start = DateTime.Now;
		for(int i = 1; i * frameTime <= seconds + 0.001f; i++){
			Engine.Frame(frameTime);
			TimeSpan ahead = start.AddSeconds(i * frameTime) - DateTime.Now;
			if(ahead > TimeSpan.Zero){
				Thread.Sleep(ahead);
			}
		}
	}

	static bool Tap(string path){
		GameObject target = GameObject.Find(path);
		if(!target){
			return false;
		}
		Touchable touchable = target.GetComponent<Touchable>();
		if(touchable == null){
			return false;
		}
		touchable.OnTouchDown();
		touchable.OnTouchUp();
		return true;
	}

	public static string Screen(){
		StringBuilder screen = new StringBuilder();
		foreach(GameObject root in Engine.Roots){
			Print(root.transform, screen);
		}
		return screen.ToString().TrimEnd('\n');
	}

	static void Print(Transform tf, StringBuilder screen){
		GameObject obj = tf.gameObject;
		if(!obj.activeSelf){
			return;
		}
		TextMesh text = obj.GetComponent<TextMesh>();
		if(text != null){
			screen.Append(Engine.PathOf(obj)).Append(": ").Append(text.text.Replace("\n", " ")).Append('\n');
		}
		if(obj.GetComponent<LoadingBar>() != null){
			screen.Append(Engine.PathOf(obj)).Append(": ").Append(Mathf.RoundToInt(tf.localScale.x * 100)).Append("%\n");
		}
		NitroDisplay nitro = obj.GetComponent<NitroDisplay>();
		if(nitro != null){
			screen.Append(Engine.PathOf(obj)).Append(": ").Append(Mathf.RoundToInt(nitro.barMats[0].GetFloat("_Progress") * 100)).Append("%\n");
		}
		if(obj.GetComponent<Touchable>() != null){
			screen.Append('[').Append(Engine.PathOf(obj)).Append("]\n");
		}
		for(int i = 0; i < tf.childCount; i++){
			Print(tf.GetChild(i), screen);
		}
	}
}
