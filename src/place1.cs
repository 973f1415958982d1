/*
 * Controls a room whose look depends on box flag 30, flag 8 and shelf puzzle flag 53. StartPlace
 * loads the background and eleven overlay images, assigns them and sets the move targets. It then
 * uses the flags to choose which overlays and tap areas show. While flag 53 is 1, a shelf
 * animation plays on entry, and its finish handler saves flag 53 as 2 and switches to the opened
 * layout. Taps route through doGimmick to place moves; EndPlace hides the room and unloads
 * everything.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class place1 : MonoBehaviour {

public int placeNo;

public GameObject placeObjects;

public GameObject background;

public GameObject[] tapAreas;

public GameObject[] bgDiffs;

public GameObject leftMovePlaceNo;
public GameObject  centerMovePlaceNo;
public GameObject  rightMovePlaceNo;

private Sprite roombg;

private Sprite[] bgDiffsImg = new Sprite[11];

private int boxFlagNo;

private Sprite[] shelfClip = new Sprite[16];

private bool isLoop;
private float aniInterval = 0.065f;
private SpriteRenderer spriteRenderer;
private int currentClip = 0;
private bool destroyOnFinished = true;

public OnFinished onFinished;

public delegate void OnFinished();

	public void InitialSetup(){

		placeObjects.SetActive(false);

	}

	//遷移後//

	public void StartPlace(){

		boxFlagNo = FlagController.Instance.flagNo[30];//箱差分フラグ//


		//画像バインド//

		roombg = Resources.Load<Sprite>("roomBG/place1/place1");
        background.GetComponent<SpriteRenderer>().sprite = roombg;

        for(int i=0; i<bgDiffsImg.Length; i++){

			bgDiffsImg[i] = Resources.Load<Sprite>("roomBG/place1/place1diff" + i);
			
		}

        // Only bgDiffs[4] is selected, so spriteRenderer targets the animation overlay, which
        // starts empty.
        for(int i=4; i<5; i++){
				
			spriteRenderer = bgDiffs[i].GetComponent<SpriteRenderer>();
        	spriteRenderer.sprite = null;

		}

		if(FlagController.Instance.flagNo[53]==1){

				for(int i=0; i<shelfClip.Length; i++){

				shelfClip[i] = Resources.Load<Sprite>("aniFile/shelf/place1ani" + i);

				}

		}

		// After freeing the frames, the finish handler sets the same layout as the flag 53 == 2
		// branch below.
		if(destroyOnFinished){
			//終了時の処理//
			onFinished = () =>{

                FlagController.Instance.saveFlag(53,2);

                spriteRenderer.sprite = null;

				for(int i=0; i<shelfClip.Length; i++){

						Resources.UnloadAsset(shelfClip[i]);

				}

				Resources.UnloadUnusedAssets();

				bgDiffs[4].SetActive(false);
				bgDiffs[0].SetActive(false);
				bgDiffs[2].SetActive(true);
				if(FlagController.Instance.flagNo[18]>0){
					bgDiffs[3].SetActive(false);
				}else{
					bgDiffs[3].SetActive(true);
				}
				
				tapAreas[2].SetActive(true);
				tapAreas[3].SetActive(true);

			};

		}

		bgDiffs[0].GetComponent<SpriteRenderer>().sprite=bgDiffsImg[0];
		
		bgDiffs[2].GetComponent<SpriteRenderer>().sprite=bgDiffsImg[9];
		bgDiffs[3].GetComponent<SpriteRenderer>().sprite=bgDiffsImg[10];

		// Overlay 1 uses image 1 + boxFlagNo before flag 8 is set and image 5 + boxFlagNo after.
		// For example, boxFlagNo 2 gives image 3 or image 7. The index must stay within the eleven
		// loaded images, so the flag 8 branch needs boxFlagNo of at most 5.
		if(FlagController.Instance.flagNo[8]==0){

			bgDiffs[1].GetComponent<SpriteRenderer>().sprite=bgDiffsImg[boxFlagNo+1];

		}else if(FlagController.Instance.flagNo[8]>0){

			bgDiffs[1].GetComponent<SpriteRenderer>().sprite=bgDiffsImg[(boxFlagNo+4)+1];

		}

		placeObjects.SetActive(true);
		
		GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetLeftMovePlaceNo(leftMovePlaceNo);
		GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetCenterMovePlaceNo(centerMovePlaceNo);
		GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetRightMovePlaceNo(rightMovePlaceNo);

		bgDiffs[0].SetActive (false);
		bgDiffs[1].SetActive (true);
		bgDiffs[2].SetActive (false);
		bgDiffs[3].SetActive (false);
		bgDiffs[4].SetActive (false);

		tapAreas[0].SetActive (true);
		tapAreas[1].SetActive (true);
		tapAreas[2].SetActive (false);
		tapAreas[3].SetActive (false);

		if(FlagController.Instance.flagNo[5] > 0){
			bgDiffs[0].SetActive (true);
			}

		// During the animation, overlay 0 may still show because of flag 5; the finish handler
		// hides it. In the opened state, overlay 3 shows only while flag 18 is 0, and tap areas 2
		// and 3 become usable.
		if(FlagController.Instance.flagNo[53]==1){

			bgDiffs[4].SetActive(true);
			StartCoroutine("ShelfAnim");

		} else if (FlagController.Instance.flagNo[53]==2){

			bgDiffs[0].SetActive(false);

			bgDiffs[2].SetActive(true);

			if(FlagController.Instance.flagNo[18]>0){
				bgDiffs[3].SetActive(false);
			}else{
				bgDiffs[3].SetActive(true);
			}

			tapAreas[2].SetActive(true);
			tapAreas[3].SetActive(true);
		}

	}

	//遷移しようとしたとき//

	public void EndPlace(){

		placeObjects.SetActive(false);

		background.GetComponent<SpriteRenderer>().sprite = null;
		Resources.UnloadAsset (roombg);

		for(int i=0; i<bgDiffs.Length; i++){
			bgDiffs[i].GetComponent<SpriteRenderer>().sprite=null;
		}

		// All eleven loaded images are unloaded, including those never assigned to an overlay.
		for(int i=0; i<bgDiffsImg.Length; i++){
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

		// Once the shelf puzzle is solved (flag 53 positive), this tap leads to place 22 instead
		// of place 5.
		if(FlagController.Instance.flagNo[53]>0){

			GameObject.Find("GamesceneController").GetComponent<GamesceneController>().MovePlace(22);
		}else{
			GameObject.Find("GamesceneController").GetComponent<GamesceneController>().MovePlace(5);
		}

	}

	/// <summary>
	/// Saves flag 55 as 1 on every tap, including repeats, then moves to place 8.
	/// </summary>
	void gimmick2(){

            FlagController.Instance.saveFlag(55,1);//クロス箱を開けた事をセーブ
			GameObject.Find("GamesceneController").GetComponent<GamesceneController>().MovePlace(8);

		}

		void gimmick3(){

			GameObject.Find("GamesceneController").GetComponent<GamesceneController>().MovePlace(17);
		}

		void gimmick4(){

			GameObject.Find("GamesceneController").GetComponent<GamesceneController>().MovePlace(18);
		}

	/// <summary>
	/// Uses the same frame loop as the sofa animation in place0 but without the delayed sound: 16
	/// waits of 0.065 s each, then onFinished.
	/// </summary>
	private IEnumerator ShelfAnim(){

		SoundController.Instance.PlaySE("futon-dive1");

    	currentClip = 0;

		while(true) {

        yield return new WaitForSeconds(aniInterval);

        currentClip++;
        if(currentClip >= shelfClip.Length) {
            if (isLoop) {
                currentClip = 0;
            } else {
                break;
            }
        }

        spriteRenderer.sprite = shelfClip[currentClip];

   	 	}


    	if (onFinished != null) {
        	onFinished();
    		}
	}

}
