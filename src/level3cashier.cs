/*
 * Keeps the object passive until the player comes close. Within 5 units of the object tagged
 * Player, or on trigger contact with an object named Player, it enables EnemyAI and disables
 * itself.
 */
using UnityEngine;

public class level3cashier : MonoBehaviour
{
	private GameObject player;
	private float distance;
	
	private void Start()
	{
		player = GameObject.FindGameObjectWithTag("Player");
	}
	
	
	private void Update()
	{
		// After this component disables itself, Update no longer runs, so the switch happens once.
		distance = Vector3.Distance(gameObject.transform.position, player.transform.position);
		if (distance < 5f)
		{
			distanceover();
		}
	}
	
	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "Player")
		{
			gameObject.GetComponent<EnemyAI>().enabled = true;
			gameObject.GetComponent<level3cashier>().enabled = false;
		}
	}
	
	private void distanceover()
	{
		gameObject.GetComponent<EnemyAI>().enabled = true;
		gameObject.GetComponent<level3cashier>().enabled = false;
	}
}
