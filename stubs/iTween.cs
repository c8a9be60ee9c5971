// Stand-in for the iTween tweening plug-in: each call adds an iTween component to the target that
// moves, fades or scales it over "time" seconds on the frame loop (scaled time), then sends
// "oncomplete" to "oncompletetarget" (default: the target itself).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutBack, easeInBack, linear }

	enum Kind { Move, Fade, Scale }

	Kind kind;
	float duration = 1f;
	float elapsed;
	/// <summary>
	/// Linear is the default ease in this stub; the iTween plug-in defaults to easeOutExpo.
	/// </summary>
	EaseType easeType = EaseType.linear;
	Vector3 from;
	Vector3 to;
	float alphaTarget;
	List<Material> materials = new List<Material>();
	List<TextMesh> texts = new List<TextMesh>();
	List<float> startAlphas = new List<float>();
	GameObject completeTarget;
	string completeMethod;

	public static Hashtable Hash(params object[] args){
		Hashtable table = new Hashtable();
		for(int i = 0; i + 1 < args.Length; i += 2){
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args){
		iTween tween = Create(target, Kind.Move, args);
		// Moves in local space in this stub; the plug-in's MoveTo works in world space unless
		// "islocal" is true.
		tween.from = target.transform.localPosition;
		tween.to = tween.from;
		if(args.ContainsKey("x")) tween.to.x = Convert.ToSingle(args["x"]);
		if(args.ContainsKey("y")) tween.to.y = Convert.ToSingle(args["y"]);
	}

	public static void FadeTo(GameObject target, Hashtable args){
		iTween tween = Create(target, Kind.Fade, args);
		tween.alphaTarget = args.ContainsKey("amount") ? Convert.ToSingle(args["amount"]) : 0f;
		foreach(GameObject obj in Engine.Subtree(target, false)){
			if(obj.GetComponent<Renderer>() != null){
				Material material = obj.GetComponent<Renderer>().material;
				tween.materials.Add(material);
				tween.startAlphas.Add(material.color.a);
			}
		}
		foreach(GameObject obj in Engine.Subtree(target, false)){
			if(obj.GetComponent<TextMesh>() != null){
				tween.texts.Add(obj.GetComponent<TextMesh>());
				tween.startAlphas.Add(obj.GetComponent<TextMesh>().color.a);
			}
		}
	}

	public static void ScaleFrom(GameObject target, Vector3 scale, float time){
		iTween tween = Create(target, Kind.Scale, Hash("time", time));
		tween.to = target.transform.localScale;
		tween.from = scale;
		target.transform.localScale = scale;
	}

	public static void Stop(GameObject target){
		foreach(iTween tween in target.GetComponents<iTween>()){
			Destroy(tween);
			tween.enabled = false;
		}
	}

	static iTween Create(GameObject target, Kind kind, Hashtable args){
		foreach(iTween running in target.GetComponents<iTween>()){
			if(running.kind == kind && running.enabled){
				Destroy(running);
				running.enabled = false;
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.completeTarget = target;
		if(args.ContainsKey("time")) tween.duration = Convert.ToSingle(args["time"]);
		if(args.ContainsKey("easetype")) tween.easeType = (EaseType)args["easetype"];
		if(args.ContainsKey("oncompletetarget")) tween.completeTarget = (GameObject)args["oncompletetarget"];
		if(args.ContainsKey("oncomplete")) tween.completeMethod = (string)args["oncomplete"];
		return tween;
	}

	void Update(){
		elapsed += Time.deltaTime;
		float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
		Apply(Ease(t));
		if(t >= 1f){
			enabled = false;
			Destroy(this);
			if(completeMethod != null && completeTarget){
				completeTarget.SendMessage(completeMethod);
			}
		}
	}

	void Apply(float k){
		if(kind == Kind.Move){
			transform.localPosition = from + (to - from) * k;
		}else if(kind == Kind.Scale){
			transform.localScale = from + (to - from) * k;
		}else{
			for(int i = 0; i < materials.Count + texts.Count; i++){
				float alpha = startAlphas[i] + (alphaTarget - startAlphas[i]) * k;
				if(i < materials.Count){
					Color color = materials[i].color;
					color.a = alpha;
					materials[i].color = color;
				}else{
					Color color = texts[i - materials.Count].color;
					color.a = alpha;
					texts[i - materials.Count].color = color;
				}
			}
		}
	}

	float Ease(float t){
		const float s = 1.70158f;
		if(easeType == EaseType.easeOutBack){
			t -= 1f;
			return t * t * ((s + 1f) * t + s) + 1f;
		}
		if(easeType == EaseType.easeInBack){
			return t * t * ((s + 1f) * t - s);
		}
		return t;
	}
}
