/*
 * Keeps a single loading overlay object alive across scenes. It caps the frame rate at 60 and
 * shows the overlay canvas only while a level is loading.
 */
using UnityEngine;
using ChartboostSDK;
public class targetframerate : MonoBehaviour {
 public Canvas loading_msg;

	// Use this for initialization
	void Awake () {
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(this.gameObject);
		}else
		{
			// Only this component is destroyed, not its GameObject, so a duplicate scene object
			// stays in place without the behaviour.
			Destroy (this);
		}
	}
	void Start () {
		Application.targetFrameRate =60;
		// Looks up the object named "LOADING CANVAS" by name and takes the first Canvas on it or
		// its children.
		loading_msg =(Canvas) GameObject.Find ("LOADING CANVAS").GetComponentInChildren(typeof(Canvas));
		loading_msg.enabled =false;
	}
	static targetframerate instance=null;
	// Update is called once per frame
	void Update () {
		if (Application.isLoadingLevel) {
			loading_msg.enabled =true;
		}else{
			loading_msg.enabled =false;
		}
	}
}
