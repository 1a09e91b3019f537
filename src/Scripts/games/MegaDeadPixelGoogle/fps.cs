using UnityEngine;

public class fps : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        // A deltaTime of 0.016 gives 62.5, which is shown as 63.
        float frames_per_second = 1 / Time.deltaTime;
        GetComponent<tk2dTextMesh>().text = Mathf.Ceil(frames_per_second).ToString();
        GetComponent<tk2dTextMesh>().Commit();

    }
}
