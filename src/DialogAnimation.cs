/*
 * Slides a UI dialog in from a random screen edge each time it is enabled. exitAnimation moves it
 * off a random edge and then deactivates it, ready for the next enable.
 */
using UnityEngine;

public class DialogAnimation : MonoBehaviour {

		void OnEnable()
		{
				playAnimation();
		}

		void playAnimation()
		{
			// Integer Range excludes 10000, so values 1 to 9999 modulo 4 give 0 to 3, and 0 falls
			// to the final else. For example, 6 gives side 2.
			int side=UnityEngine.Random.Range(1,10000)%4;

			// Resetting to zero first gives MoveFrom a fixed end point, because it tweens from the
			// given edge value back to the current position.
			this.gameObject.GetComponent<RectTransform>().localPosition=Vector3.zero;
			if(side==1)		iTween.MoveFrom(this.gameObject,iTween.Hash("x",0f,"time",1f));
			else if(side==2)		iTween.MoveFrom(this.gameObject,iTween.Hash("y",0f,"time",1f));
			else if(side==3)		iTween.MoveFrom(this.gameObject, iTween.Hash("y", Screen.height, "time", 1f));
			else		iTween.MoveFrom(this.gameObject, iTween.Hash("x",Screen.width, "time", 1f));

		}

		public void exitAnimation()
		{
			int side=UnityEngine.Random.Range(1,10000)%4;
			

			// iTween calls hideObject by name on this object once the 1.25-second move finishes.
			if(side==1)		iTween.MoveTo(this.gameObject,iTween.Hash("x",Screen.width*2,"time",1.25f, "oncomplete", "hideObject"));
			else if(side==2)		iTween.MoveTo(this.gameObject,iTween.Hash("y",-(Screen.height*2),"time",1.25f, "oncomplete", "hideObject"));
            else if (side == 3) iTween.MoveTo(this.gameObject, iTween.Hash("y", Screen.height * 2, "time", 1.25f, "oncomplete", "hideObject"));
			else		iTween.MoveTo(this.gameObject,iTween.Hash("x",-(Screen.width*2),"time", 1.25f, "oncomplete", "hideObject"));
		}

		public void hideObject()
		{
			gameObject.SetActive(false);
		}
}
