/*
 * Moves a NavMeshAgent around the Positions waypoints in a loop, switching target within 2 units
 * of the current one. It turns isWalk off only when there are no waypoints, and it never hands
 * over to another component.
 */
using UnityEngine;

public class meriaudience : MonoBehaviour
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
		// counter wraps to 0 after the last waypoint, so with a single waypoint that one is
		// targeted again and again.
		if (counter > size - 1)
		{
			counter = 0;
		}
		
		if (nav.remainingDistance < 2f)
		{
			nav.SetDestination(Positions[counter].position);
			counter++;
			Debug.Log("The value of counter is : " + counter);
		}
	}
}
