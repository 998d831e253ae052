using UnityEngine;

/// <summary>
/// A tutorial hint; a click passes its point index on through static fields and removes the hint.
/// </summary>
public class stepTipClick : MonoBehaviour {
	public int stepIndeed;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnMouseDown()
	{
		preColorTeach.stepIt = true;
		preColorTeach.steps = stepIndeed;
		Destroy(this.gameObject);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
