/*
 * Spawns pooled enemies one at a time on a repeating loop of about one second. Start points
 * enemies at the Prisons array and starts the loop. Each pass activates the first inactive enemy
 * at the next spawn point, unless the level-failed flag is set or the cap on enemies in the scene
 * is reached. Every 20 passes the cap rises by one, up to enemies.Length.
 */
using UnityEngine;
using System.Collections;

public class LoadEnemies : MonoBehaviour {

	 
	public Transform[] PoliceMen;   
	public Transform[] enemies;
	public Transform[] positions;
	public Transform[] Prisons;
	public int currentEnemy;
	public int enemyCounter;
	private float enemyShowTime=1f;
	private float increasingTimeCounter=0;
	private int currentPosition=0;
	private int currentActiveEnemies;
	private int maxEnemyLimitInScene=3;
	// Use this for initialization
	void Start () {
		if(Random.Range(0,10000)%2==1)
		{
			enemies=Prisons;	
			
		}
		else
		
		{
			enemies=Prisons;
		}
		showEnemies ();
	}

	void showEnemies()
	{
		StartCoroutine (ShowEnemiesInScene());
	}

	IEnumerator ShowEnemiesInScene()
	{
		if (!Constants.Level_Failed_State) {
			if (isEnemyShowed ()) {
				for (int i = 0; i < enemies.Length; i++) {
					if (!enemies [i].gameObject.activeSelf) {
						// Spawn points are used in order and wrap back to zero below.
						enemies [i].gameObject.transform.position = positions [currentPosition++].position;
						enemies [i].gameObject.SetActive (true);
						enemies [i].gameObject.GetComponent<EnemyAI> ().resetEnemy ();
						enemyCounter++;
						if (currentPosition >= positions.Length) {
							currentPosition = 0;
						}
						break;
					}
				}
			}
		}
		yield return new WaitForSeconds(enemyShowTime);
		increasingTimeCounter += 1;
		// At one second per pass, the cap grows roughly every 20 seconds.
		if (increasingTimeCounter >= 20) {
			increasingTimeCounter=0;
			maxEnemyLimitInScene += 1;
			if(maxEnemyLimitInScene>=enemies.Length)
			{
				maxEnemyLimitInScene=enemies.Length;
			}
		}
		// Each pass starts a new coroutine rather than looping in place.
		showEnemies ();
	}

	private bool isEnemyShowed()
	{
		// enemyCounter only grows with spawns, so it is replaced by a real count of active enemies
		// once it passes the cap. For example, with a counter of 4, a cap of 3 and 2 active
		// enemies, the counter becomes 2 and a spawn is allowed.
		if (enemyCounter > maxEnemyLimitInScene) {
			currentActiveEnemies = 0;
			for (int i = 0; i < enemies.Length; i++) {
				if (enemies [i].gameObject.activeSelf) {
					currentActiveEnemies++;
				}
			}
			enemyCounter = currentActiveEnemies;
			if (enemyCounter <= maxEnemyLimitInScene) {
				return true;
			} else {
				return false;
			}
		} else {
			return true;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
