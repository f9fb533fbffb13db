using UnityEngine;

public class ShowcaseGUI : MonoBehaviour {
	
	private static ShowcaseGUI instance;
	/// <summary>
	/// Must match the scene count in the build, since the wrap buttons use it.
	/// </summary>
	private int levels = 8;		// scecen levels
	
	void Start () 
	{
		// destroy duplicates
		if(instance)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);

		// Applies the floor reset to the scene this object starts in.
		OnLevelWasLoaded(0);
	}

	// prevent floor tiles to be deactivated on new level loading
	void OnLevelWasLoaded(int level)
	{
		GameObject floor = GameObject.Find("Floor_Tile");
		if (floor)
		{
			foreach (Transform tile in floor.transform)
			{
				tile.gameObject.SetActive(true);
			}
		}
	}
	
	void OnGUI()
	{
		// determine the position and size of the buttons
		int w = Screen.width;
		int margin = 30;
		int size = 40;
		
		// show the buttons next to each other
		Rect rectBack = new Rect(w - margin * 2 - 70, 10, margin, size);
		// On scene 0 the check fails, so the else draws the same button and wraps to the last
		// scene.
		if (Application.loadedLevel > 0 && GUI.Button(rectBack, "<"))
		{
			Application.LoadLevel(Application.loadedLevel - 1);
		}
		// go to last level
		else if (GUI.Button(new Rect(rectBack), "<"))
		{
			Application.LoadLevel(levels-1);
		}
		
		GUI.Box(new Rect(w-margin-70, 10, 60, size), "Scene:\n" + (Application.loadedLevel+1) + " / " + levels);
		
		Rect rectForward = new Rect(w-margin-10, 10, margin, size);
		// On the last scene the else draws the same button and wraps to scene 0.
		if (Application.loadedLevel < levels-1 && GUI.Button(new Rect(rectForward), ">"))
		{
			Application.LoadLevel(Application.loadedLevel + 1);
		}
		// go back to first level
		else if (GUI.Button(new Rect(rectForward), ">"))
		{
			Application.LoadLevel(0);
		}
	}
}
