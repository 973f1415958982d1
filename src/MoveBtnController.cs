/*
 * Shows or hides the left, center and right move buttons and records, for each one, the index of
 * its target in GamesceneController.places. initMoveBtns resets all three indices to -1 and hides
 * the buttons. Each Set method shows its button and stores the index when given a target object,
 * or hides the button when given null.
 */
using UnityEngine;
using UnityEngine.UI;


public class MoveBtnController : MonoBehaviour {


	public Button leftBtn;
	public Button centerBtn;
	public Button rightBtn;
	public GameObject leftBtnObj;
	public GameObject centerBtnObj;
	public GameObject rightBtnObj;


	public int leftMovePlaceNo;
	public int centerMovePlaceNo;
	public int rightMovePlaceNo;

	public void initMoveBtns()
	{
		leftMovePlaceNo = -1;
		centerMovePlaceNo = -1;
		rightMovePlaceNo = -1;
		leftBtnObj = GameObject.Find ("MoveBtnLeft");
		centerBtnObj = GameObject.Find ("MoveBtnCenter");
		rightBtnObj = GameObject.Find ("MoveBtnRight");
		// The Find results only decide whether to hide; the objects actually hidden come from the
		// leftBtn, centerBtn and rightBtn fields.
		if (leftBtnObj != null) {
			leftBtn.GetComponent<CanvasRenderer> ().gameObject.SetActive (false);
		}
		if (centerBtnObj != null) {
			centerBtn.GetComponent<CanvasRenderer> ().gameObject.SetActive (false);
		}
		if (rightBtnObj != null) {
			rightBtn.GetComponent<CanvasRenderer> ().gameObject.SetActive (false);
		}
	}


	public void SetLeftMovePlaceNo(GameObject _obj)
	{
		if (_obj != null) {
			leftBtn.GetComponent<CanvasRenderer> ().gameObject.SetActive (true);
			leftMovePlaceNo = SearchPlaceNo (_obj);
		} else {
			// A null target hides the button but keeps the index stored earlier.
			leftBtn.GetComponent<CanvasRenderer> ().gameObject.SetActive (false);
		}
	}
	public void SetCenterMovePlaceNo(GameObject _obj)
	{
		if (_obj != null) {
			centerBtn.GetComponent<CanvasRenderer> ().gameObject.SetActive (true);
			centerMovePlaceNo = SearchPlaceNo (_obj);
		} else {
			centerBtn.GetComponent<CanvasRenderer> ().gameObject.SetActive (false);		}
	}
	public void SetRightMovePlaceNo(GameObject _obj)
	{
		if (_obj != null) {
			rightBtn.GetComponent<CanvasRenderer> ().gameObject.SetActive (true);
			rightMovePlaceNo = SearchPlaceNo (_obj);
		} else {
			rightBtn.GetComponent<CanvasRenderer> ().gameObject.SetActive (false);
		}
	}

	private int SearchPlaceNo(GameObject _obj)
	{
		// The result stays -1 when the object is not in places, so a button can be shown while
		// carrying -1.
		int no = -1;
		if (_obj != null) {
			for (int i = 0; i < GameObject.Find ("GamesceneController").GetComponent<GamesceneController> ().places.Length; i++) {
				if (GameObject.Find ("GamesceneController").GetComponent<GamesceneController> ().places [i] == _obj) {
					no = i;
					break;
				}
			}
		}
		return no;
	}
}
