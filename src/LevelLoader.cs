/*
 * At Start, spawns one level prefab at the world origin, chosen from the static mode flags and the
 * level index in Constants.
 */
using UnityEngine;

/// <summary>
/// Instantiates the level prefab for the current game mode
/// </summary>
public class LevelLoader : MonoBehaviour
{
	public Transform[] levelsArray;

	public Transform[] levelsArrayPolice;

	public Transform freePlayMode;

	public Transform MarketMode;

	public Transform HUD;

	void Start()
	{
		// Restores normal time, which may have been changed before this scene loaded.
		Time.timeScale = 1;
		// Free play takes precedence over Market_Mode. An index outside levelsArray spawns nothing
		// when neither flag is set.
		if (Constants.Free_Play_Mode) {
			Instantiate (freePlayMode , Vector3.zero , Quaternion.identity);
		}else if(Constants.Market_Mode){
			Instantiate (MarketMode , Vector3.zero , Quaternion.identity);
		}else if( Constants.currentLevel >= 0 && Constants.currentLevel < levelsArray.Length){

            Debug.Log("++EP1:" + Constants.Police_Mode + "+++ Ep2:" + Constants.Prison_Mode + "++++FM:" + Constants.Free_Play_Mode + "++++FM:" + Constants.Market_Mode);
			if(Constants.Police_Mode){
				// The range check uses levelsArray.Length, so levelsArrayPolice needs at least as
				// many entries.
				Instantiate (levelsArrayPolice [Constants.currentLevel] ,Vector3.zero , Quaternion.identity);
			}else if (Constants.Prison_Mode) {
				Instantiate (levelsArray [Constants.currentLevel] ,Vector3.zero , Quaternion.identity);
			} else {
				// With no mode flag set, a valid index still loads the Market prefab.
				Instantiate (MarketMode , Vector3.zero , Quaternion.identity);
			}
		}
	}
}
