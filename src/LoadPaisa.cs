/*
 * Places each cash object at its matching position half a second apart, then repeats once
 * Constants.inactivecash reaches the cash count.
 */
using UnityEngine;
using System.Collections;

public class LoadPaisa : MonoBehaviour {

	public Transform[] cash;
	public Transform[] positions;
	 int counter;
	void Start () {
		StartCoroutine (Showcash ());
	
	}

	IEnumerator Showcash()
	{
		int count = cash.Length;
		for (int i = 0; i < count; i++) {
			cash [i].gameObject.transform.position=positions[counter++].position;
			cash [i].gameObject.SetActive (true);
			yield return new WaitForSeconds(0.5f);
		}


	}
	void Update () {
		if (Constants.inactivecash==cash.Length) {
			// The counter is reset before the rerun, or positions would be indexed past
			// cash.Length.
			counter=0;
			Constants.inactivecash=0;
			StartCoroutine(Showcash());

		}
	}
}
