/*
 * Picks a privacy link and sprite for a button from the first true store flag, and opens that link
 * when the button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
public class Privacy_EventHandler : MonoBehaviour {
	public string[] privacyLinks;
	public Sprite[] privacyImages;
	public string currentPrivacyLink;
	public bool vitalStore;
	public bool gssStore;
	public bool titanStore;
	public bool whiplashStore;
	public bool tgfStore;

	void Start () 
	{
		this.GetComponent<Button>().onClick.AddListener (privacyButton);
		// The flags are checked in order and the first true one wins, using the same index from 0
		// to 4 in both arrays; if none is set, currentPrivacyLink keeps its Inspector value.
		if (vitalStore) 
		{
			currentPrivacyLink = privacyLinks[0];
			this.GetComponent<Image>().sprite = privacyImages[0];
		}
		else if (gssStore) 
		{
			currentPrivacyLink = privacyLinks[1];
			this.GetComponent<Image>().sprite = privacyImages[1];
		}	
		else if (titanStore) 
		{
			currentPrivacyLink = privacyLinks[2];
			this.GetComponent<Image>().sprite = privacyImages[2];
		}
		else if (whiplashStore) 
		{
			currentPrivacyLink = privacyLinks[3];
			this.GetComponent<Image>().sprite = privacyImages[3];
		}
		else if (tgfStore) 
		{
			currentPrivacyLink = privacyLinks[4];
			this.GetComponent<Image>().sprite = privacyImages[4];
		}	
		// Resizes the image to the sprite's own pixel size.
		if (this.GetComponent<Image>() != null)
			this.GetComponent<Image>().SetNativeSize ();
	}

	void privacyButton()
	{
		Application.OpenURL(currentPrivacyLink);
	}
}
