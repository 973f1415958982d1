/*
 * Clears the Animator's animStart flag on this object when setDef is called.
 */
using UnityEngine;

public class resetAnimManager : MonoBehaviour {

	public place16 place16src;

	public void setDef()
	{
		GetComponent<Animator> ().SetBool ("animStart", false);
	}
}
