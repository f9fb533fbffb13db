// Replacement for the HOTween asset (written here from the game's calls, not HOTween's code): tweens a named
// property of an object linearly; a Vector3 given for a rotation is Euler angles; incremental loops add the
// change again each loop (the only loop type the game uses). Tweener is also the path tween that the SWS replacement hands out.
using System;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
	public enum EaseType { Linear }
	public enum LoopType { Incremental }

	public class TweenParms
	{
		internal string property;
		internal object value;
		internal int loops = 1;

		public TweenParms Prop(string name, object endValue) { property = name; value = endValue; return this; }
		public TweenParms Ease(EaseType ease) { return this; }
		public TweenParms Loops(int count, LoopType type) { loops = count; return this; }
	}

	public class Tweener
	{
		internal bool paused;
		internal Vector3[] path;

		public bool isPaused { get { return paused; } }

		/// <summary>The point at fraction t of the path's length.</summary>
		public Vector3 GetPointOnPath(float t)
		{
			float total = 0f;
			for (int i = 1; i < path.Length; i++) total += Vector3.Distance(path[i - 1], path[i]);
			float left = Mathf.Clamp01(t) * total;
			for (int i = 1; i < path.Length; i++)
			{
				float seg = Vector3.Distance(path[i - 1], path[i]);
				if (left <= seg && seg > 0f) return path[i - 1] + (path[i] - path[i - 1]) * (left / seg);
				left -= seg;
			}
			return path[path.Length - 1];
		}
	}

	public static class HOTween
	{
		public static Tweener To(object target, float duration, TweenParms parms)
		{
			string name = parms.property;
			PropertyInfo p = target.GetType().GetProperty(name);
			if (p.PropertyType == typeof(Quaternion) && parms.value is Vector3) p = target.GetType().GetProperty("eulerAngles");
			Vector3 start = (Vector3)p.GetValue(target, null), change = (Vector3)parms.value - start;
			Tweener tween = new Tweener();
			float elapsed = 0f;
			Engine.tweens.Add(() =>
			{
				if (target is UnityEngine.Object && !(UnityEngine.Object)target) return false;
				if (tween.paused) return true;
				elapsed += Time.deltaTime;
				float loops = duration <= 0 ? 1f : elapsed / duration;
				bool done = parms.loops >= 0 && loops >= parms.loops;
				if (done) loops = parms.loops;
				p.SetValue(target, start + change * loops, null);
				return !done;
			});
			return tween;
		}
	}
}
