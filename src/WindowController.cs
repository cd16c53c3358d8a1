using UnityEngine;

/// <summary>
/// Declares three float mouse fields; its Awake, Start and Update bodies are empty.
/// </summary>
public class WindowController : MonoBehaviour 
{
    float mouseX;
    float mouseY;
    float mouseZ;

    void Awake () {

    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
