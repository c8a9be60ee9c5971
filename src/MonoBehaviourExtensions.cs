/*
 * Lets a method be passed as a delegate to Unity's name-based Invoke, CancelInvoke,
 * InvokeRepeating and StartCoroutine by sending only its method name, so the method must belong to
 * the receiving behaviour itself.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Delegate forms of Unity's name-based calls: each passes the delegate's method name to the receiver.
/// </summary>
public static class MonoBehaviourExtensions {

    public static void Invoke(this MonoBehaviour behaviour, Action method, float time) {
        behaviour.Invoke(method.Method.Name, time);
    }

    public static void Reinvoke(this MonoBehaviour behaviour, Action method, float time) {
        // Cancelling first leaves one pending call, so calling Reinvoke again delays the call
        // rather than adding another.
        behaviour.CancelInvoke(method.Method.Name);
        behaviour.Invoke(method.Method.Name, time);
    }

    public static void InvokeRepeating(this MonoBehaviour behaviour, Action method, float time, float repeatRate) {
        behaviour.InvokeRepeating(method.Method.Name, time, repeatRate);
    }

    public static void CancelInvoke(this MonoBehaviour behaviour, Action method) {
        behaviour.CancelInvoke(method.Method.Name);
    }

    public static Coroutine StartCoroutine(this MonoBehaviour behaviour, Func<IEnumerator> routine) {
        return behaviour.StartCoroutine(routine.Method.Name);
    }
}
