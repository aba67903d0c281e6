using UnityEngine;

/// <summary>
/// Carries no behaviour; the attached GameObject gains nothing from it.
/// </summary>
public class QuitAppliScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
