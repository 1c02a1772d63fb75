using UnityEngine;

/// <summary>
/// This component has no behaviour, so attaching it changes nothing.
/// </summary>
public class _DEBUG : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}


}
