using UnityEngine;
using System.Collections;

public class DelayToInvoke
{
	/// <summary>
	/// A coroutine for StartCoroutine that runs the action once, delaySeconds later.
	/// </summary>
	public static IEnumerator DelayToInvokeDo(System.Action action, float delaySeconds)
	{
		yield return new WaitForSeconds(delaySeconds);
		action();
	}
}
