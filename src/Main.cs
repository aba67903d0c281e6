using UnityEngine;

public class Main : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Goes straight to the Title scene on startup.
        Application.LoadLevel("Title");
	}
}
