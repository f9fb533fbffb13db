/*
 * Moves a NavMeshAgent through the Positions waypoints in order, looping back to the first, with
 * the Animator's isWalk on. Contact with an object named Player, or an AlarmOn message, hands
 * control to EnemyAI: it enables that component and disables this one.
 */
using UnityEngine;

public class meriAi : MonoBehaviour
{
	private NavMeshAgent nav;	//For walk
	
	public Animator anim;
	
	public Transform[] Positions;
	
	private bool pos1;
	
	private int counter;
	
	private int size;
	
	private void Awake()
	{
		nav = GetComponent<NavMeshAgent>();
		anim = GetComponent<Animator>();
		anim.SetBool("isWalk", true);
		size = Positions.Length;
	}
	
	
	private void Start()
	{
		// With no waypoints it stands idle and stops patrolling.
		if (size < 1)
		{
			anim.SetBool("isWalk", false);
			enabled = false;
			return;
		}
		nav.SetDestination(Positions[counter].position);
		counter++;
	}
	
	private void Update()
	{
		// Wraps counter before using it, so with 3 waypoints the targets run 0, 1, 2, 0, and so
		// on.
		if (counter > size - 1)
		{
			counter = 0;
		}
		
		anim.SetBool("isWalk", true);
		// Picks the next waypoint once the agent is within 2 units of its current destination.
		if (nav.remainingDistance < 2f)
		{
			nav.SetDestination(Positions[counter].position);
			counter++;
			Debug.Log("The value of counter is : " + counter);
		}
	}
	
	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "Player")
		{
			gameObject.GetComponent<EnemyAI>().enabled = true;
			gameObject.GetComponent<meriAi>().enabled = false;
		}
	}
	
	/// <summary>
	/// Reached by name through BroadcastMessage, as alarmon sends it.
	/// </summary>
	public void AlarmOn()
	{
		gameObject.GetComponent<EnemyAI>().enabled = true;
		gameObject.GetComponent<meriAi>().enabled = false;
	}
}
