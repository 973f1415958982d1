/*
 * Controls a room with an open-and-close gimmick. StartPlace loads two overlays, sets the move
 * targets and starts the room closed, with both overlays hidden and tap areas 0 and 3 active.
 * Tapping area 0 opens it and shows the item if it is still there. Area 1 takes the item once,
 * area 2 closes the room again, and area 3 moves to place 11.
 */
using UnityEngine;

public class place10 : MonoBehaviour {

	public int placeNo;

	public GameObject placeObjects;

	public GameObject background;
	
	public GameObject[] tapAreas;

    public GameObject[] bgDiffs;

	public GameObject leftMovePlaceNo;
	public GameObject  centerMovePlaceNo;
	public GameObject  rightMovePlaceNo;

	private Sprite roombg;

	private Sprite[] bgDiffsImg = new Sprite[2];

	private int placeFlagNo;

	//フラグをみて初期化//

	public void InitialSetup(){

		placeObjects.SetActive(false);

	}

	//遷移後//

	public void StartPlace(){

		//画像バインド//

		roombg = Resources.Load<Sprite>("roomBG/place10/place10");
        	background.GetComponent<SpriteRenderer>().sprite = roombg;

        	for(int i=0; i<bgDiffsImg.Length; i++){

			bgDiffsImg[i] = Resources.Load<Sprite>("roomBG/place10/place10diff" + i);
			bgDiffs[i].GetComponent<SpriteRenderer>().sprite=bgDiffsImg[i];

		}

		placeObjects.SetActive(true);
		
		GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetLeftMovePlaceNo(leftMovePlaceNo);
		GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetCenterMovePlaceNo(centerMovePlaceNo);
		GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetRightMovePlaceNo(rightMovePlaceNo);

		// Cached flag for this room, 0 until the item is taken; gimmick1 and gimmick2 read this
		// copy rather than FlagController.
		placeFlagNo = FlagController.Instance.flagNo[placeNo];				

		bgDiffs[0].SetActive (false);
		bgDiffs[1].SetActive (false);

		tapAreas[0].SetActive (true);
		tapAreas[1].SetActive (false);
		tapAreas[2].SetActive (false);
		tapAreas[3].SetActive (true);

	}

	//遷移しようとしたとき//

	public void EndPlace(){

		placeObjects.SetActive(false);

		background.GetComponent<SpriteRenderer>().sprite = null;
		Resources.UnloadAsset (roombg);

		for(int i=0; i<bgDiffsImg.Length; i++){
			bgDiffs[i].GetComponent<SpriteRenderer>().sprite=null;
			Resources.UnloadAsset (bgDiffsImg[i]);
		}

		Resources.UnloadUnusedAssets();


	}

	public void doGimmick(GameObject _obj){

		int gimmickNo = -1;

		for(int i=0; i<tapAreas.Length; i++){

			if(tapAreas[i].name == _obj.name){

				gimmickNo=i;

			}

		}

		switch(gimmickNo){

			case 0:
				gimmick1();
				break;

			case 1:
				gimmick2();
				break;

			case 2:
				gimmick3();
				break;
				
			case 3:
				gimmick4();
				break;

			case -1:
				break;
		}

	}

	//ギミックをここに//
	void gimmick1(){

		 // Opening swaps tap area 0 for the closing area 2; the item overlay and tap area 1 appear
		 // only while placeFlagNo is 0.
		 bgDiffs[0].SetActive(true);

		 tapAreas[0].SetActive(false);
		 tapAreas[2].SetActive(true);

		 if(placeFlagNo==0){

		 	bgDiffs[1].SetActive(true);
         	tapAreas[1].SetActive(true);

		 }

		 

		}

	void gimmick2(){

		if( (placeFlagNo==0) && GameObject.Find("ItemBoxes").GetComponent<ItemController>().itemGet(2) ){

				// Updating the cached value as well stops gimmick1 from showing the item again if
				// the room is closed and reopened during this visit.
				placeFlagNo=1; //アイテムを取った時点でplaceFlagを//
				FlagController.Instance.saveFlag(placeNo,placeFlagNo); //フラグセーブはplaceFlagをここでいれないと以降のFlagのセーブされず//
				bgDiffs[1].SetActive(false);
                tapAreas[1].SetActive (false);

				}				

		}

		void gimmick3(){

		  // Returns to the closed layout that StartPlace sets, but leaves tap area 3 as it is.
		  bgDiffs[0].SetActive(false);

		  bgDiffs[1].SetActive(false);

		  tapAreas[0].SetActive(true);
		tapAreas[1].SetActive(false);
		tapAreas[2].SetActive(false);
		}

		void gimmick4(){

		  GameObject.Find("GamesceneController").GetComponent<GamesceneController>().MovePlace(11);
		}
}
