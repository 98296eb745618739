/*
 * Lets code that is not a MonoBehaviour start Unity coroutines through one host component. Init
 * must register that host before any StartCoroutine call.
 */
using System.Collections;
using UnityEngine;
public class CoroutineParam
{
	public object param;
}
public class CoroutineManager
{
	private static MonoBehaviour gameEntry;
	public static void Init(MonoBehaviour component)
	{
		gameEntry = component;
	}
	public static Coroutine StartCoroutine(IEnumerator routine)
	{
		return gameEntry.StartCoroutine(routine);
	}
}
