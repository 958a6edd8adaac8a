using UnityEngine;

public class AssembleStage : MonoBehaviour
{
	// The level's number, counted from 1.
	public int level;
}
