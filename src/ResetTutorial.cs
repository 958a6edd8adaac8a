/*
 * ResetGO restores the inspector's local position and world z rotation and marks its
 * PieceEndPositions as not at its end.
 */
using UnityEngine;

public class ResetTutorial : MonoBehaviour
{
    public Vector3 resetToPosition;
    public float resetToRotation; 
	// Use this for initialization
	void Start () {
	    
	}

    public void ResetGO()
    {
        gameObject.transform.localPosition = resetToPosition;
        gameObject.transform.eulerAngles = new Vector3(0, 0, resetToRotation);
        GetComponent<PieceEndPositions>().EndPosition = false;
    }
}
