/*
 * Enables the button only if the user is signed in when Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class LiderboardBtn : MonoBehaviour {

    // Use this for initialization
    void Start () {

        GetComponent<Button>().interactable = Social.localUser.authenticated;
    }
	
}
