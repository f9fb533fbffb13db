// Replacement for the Simple Waypoint System asset (written here from the game's calls, not its code): movers
// along a list of waypoints that the scene sets, straight from point to point.
using Holoville.HOTween;
using UnityEngine;

namespace SWS
{
	/// <summary>What splineMove and minimalMove share: a paused-or-running tween along the waypoints at speed.</summary>
	public abstract class PathMover : MonoBehaviour
	{
		public Vector3[] waypoints;
		public float speed = 5f;
		public Tweener tween;

		public void StartMove()
		{
			tween = new Tweener { path = waypoints };
			Tweener mine = tween;
			float travelled = 0f;
			Engine.tweens.Add(() =>
			{
				if (!this || tween != mine) return false;
				if (!gameObject.activeSelf || mine.paused) return true;
				travelled += speed * Time.deltaTime;
				float length = 0f;
				for (int i = 1; i < waypoints.Length; i++) length += Vector3.Distance(waypoints[i - 1], waypoints[i]);
				float t = length <= 0f ? 1f : Mathf.Clamp01(travelled / length);
				Vector3 ahead = mine.GetPointOnPath(Mathf.Clamp01(t + 0.01f));
				transform.position = mine.GetPointOnPath(t);
				Orient(ahead);
				return t < 1f;
			});
		}

		internal virtual void Orient(Vector3 ahead) { }

		public void Pause() { if (tween != null) tween.paused = true; }
	}

	public class splineMove : PathMover
	{
		public void Resume() { if (tween != null) tween.paused = false; }
	}

	public class minimalMove : PathMover
	{
		public enum OrientToPathType { none, to3D }

		public OrientToPathType orientToPath = OrientToPathType.none;
		public float lookAhead;

		internal override void Orient(Vector3 ahead)
		{
			if (orientToPath == OrientToPathType.to3D) transform.LookAt(ahead);
		}
	}

	/// <summary>Walks the waypoints in a loop through the object's NavMeshAgent.</summary>
	public class navMove : MonoBehaviour
	{
		public Vector3[] waypoints;
		int index;
		bool paused;
		NavMeshAgent agent;

		void Start()
		{
			agent = GetComponent<NavMeshAgent>();
			if (waypoints.Length > 0) agent.SetDestination(waypoints[0]);
		}

		void Update()
		{
			if (paused || waypoints.Length == 0 || agent.remainingDistance > agent.stoppingDistance) return;
			index = (index + 1) % waypoints.Length;
			agent.SetDestination(waypoints[index]);
		}

		/// <summary>Stops following the waypoints; with stopAgent the agent halts too.</summary>
		public void Pause(bool stopAgent)
		{
			paused = true;
			if (stopAgent) agent.Stop();
		}

		public void ChangeSpeed(float value) { agent.speed = value; }

		public void Resume()
		{
			paused = false;
			agent.SetDestination(waypoints[index]);
			agent.Resume();
		}
	}
}
