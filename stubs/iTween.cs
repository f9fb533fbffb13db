// Replacement for the iTween asset (written here from the game's calls, not iTween's code): moves a GameObject's
// position along x and/or y over "time" seconds (default 1), then sends the "oncomplete" message to it.
using System.Collections;
using UnityEngine;

public class iTween
{
	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	/// <summary>Jumps to the given x/y and moves back to where the object was.</summary>
	public static void MoveFrom(GameObject target, Hashtable args)
	{
		Vector3 end = target.transform.position;
		Vector3 start = With(end, args);
		target.transform.position = start;
		Move(target, start, end, args);
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Vector3 start = target.transform.position;
		Move(target, start, With(start, args), args);
	}

	static Vector3 With(Vector3 v, Hashtable args)
	{
		if (args.ContainsKey("x")) v.x = System.Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) v.y = System.Convert.ToSingle(args["y"]);
		return v;
	}

	static void Move(GameObject target, Vector3 start, Vector3 end, Hashtable args)
	{
		float duration = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
		string oncomplete = args["oncomplete"] as string;
		float elapsed = 0f;
		Engine.tweens.Add(() =>
		{
			if (target == null || !target.activeSelf) return false;
			elapsed += Time.deltaTime;
			float k = duration <= 0 ? 1f : Mathf.Clamp01(elapsed / duration);
			target.transform.position = start + (end - start) * k;
			if (k < 1f) return true;
			if (oncomplete != null) target.SendMessage(oncomplete);
			return false;
		});
	}
}
