/*
 * Controls one room. StartPlace loads the background and overlay sprites, sets the left, center
 * and right move targets, and uses saved flags to choose which overlays and tap areas show.
 * doGimmick routes taps to moves or to an item pickup. When flag 51 is 1, a sofa animation plays
 * once on entry; its finish handler saves flag 51 as 2 and leaves the finished overlay. EndPlace
 * hides the room and unloads its sprites.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class place0 : MonoBehaviour {

public int placeNo;

public GameObject placeObjects;

public GameObject background;

public GameObject[] tapAreas;

public GameObject[] bgDiffs;

public GameObject leftMovePlace;
public GameObject  centerMovePlace;
public GameObject  rightMovePlace;

private Sprite roombg;

private Sprite[] bgDiffsImg = new Sprite[3];

private int placeFlagNo;

private Sprite[] sofaClip = new Sprite[16];

private bool isLoop;
private float aniInterval = 0.065f;
private SpriteRenderer spriteRenderer;
private int currentClip = 0;
private bool destroyOnFinished = true;

public OnFinished onFinished;

public delegate void OnFinished();

	//フラグをみて初期化//

	public void InitialSetup(){

		placeObjects.SetActive(false);

	}

	//遷移後//

	public void StartPlace(){

		//画像バインド//

		roombg = Resources.Load<Sprite>("roomBG/place0/place0");
        background.GetComponent<SpriteRenderer>().sprite = roombg;

        for(int i=0; i<bgDiffsImg.Length; i++){

			bgDiffsImg[i] = Resources.Load<Sprite>("roomBG/place0/place0diff" + i);
			bgDiffs[i].GetComponent<SpriteRenderer>().sprite=bgDiffsImg[i];

		}

		spriteRenderer = bgDiffs[3].GetComponent<SpriteRenderer>();
        spriteRenderer.sprite = null;

		// Frames are loaded only while the animation is pending (flag 51 is 1); state 2 shows the
		// finished overlay without them.
		if(FlagController.Instance.flagNo[51]==1){

				for(int i=0; i<sofaClip.Length; i++){

				sofaClip[i] = Resources.Load<Sprite>("aniFile/sofa/place0ani" + i);

				}

		}

		// The finish handler applies the same end state as the flag 51 == 2 branch below, and
		// frees the frames once the animation has stopped.
		if(destroyOnFinished){
			//終了時の処理//
			onFinished = () =>{

                FlagController.Instance.saveFlag(51,2);

                spriteRenderer.sprite = null;

				for(int i=0; i<sofaClip.Length; i++){

						Resources.UnloadAsset(sofaClip[i]);

					}

				Resources.UnloadUnusedAssets();

				bgDiffs[2].SetActive(true);
				bgDiffs[3].SetActive(false);
				tapAreas[0].SetActive(false);
				tapAreas[2].SetActive(true);

			};

		}


		placeObjects.SetActive(true);

		GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetLeftMovePlaceNo(leftMovePlace);
		GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetCenterMovePlaceNo(centerMovePlace);
		GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetRightMovePlaceNo(rightMovePlace);

		placeFlagNo = FlagController.Instance.flagNo[placeNo];				

		bgDiffs[0].SetActive (false);
		bgDiffs[1].SetActive (true);
		bgDiffs[2].SetActive (false);
		bgDiffs[3].SetActive (false);

		tapAreas[0].SetActive (true);
		tapAreas[1].SetActive (true);
		tapAreas[2].SetActive (false);

		// Overlay 0 shows when this room's own flag or flag 4 is positive. A positive flag 29
		// means the item was taken, so its overlay and tap area stay hidden.
		if(placeFlagNo > 0){

			bgDiffs[0].SetActive (true);

		}

		if(FlagController.Instance.flagNo[4] > 0){
			bgDiffs[0].SetActive (true);
			}

		if(FlagController.Instance.flagNo[29] > 0){
			bgDiffs[1].SetActive (false);
			tapAreas[1].SetActive (false);
			}

		if(FlagController.Instance.flagNo[51]==1){

			bgDiffs[3].SetActive(true);
			StartCoroutine("SofaAnim");

			}else if (FlagController.Instance.flagNo[51]==2){

			bgDiffs[2].SetActive(true);
			bgDiffs[3].SetActive(false);
			tapAreas[0].SetActive(false);
			tapAreas[2].SetActive(true);
		}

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

	//ギミック動作//

	public void doGimmick(GameObject _obj){

		// Finds the tapped area by name; if several match, the last index wins, and no match
		// leaves -1 so nothing happens.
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

			case -1:
				break;
		}

	}

	//ギミックをここに//
	void gimmick1(){

		GameObject.Find("GamesceneController").GetComponent<GamesceneController>().MovePlace(4);

		}

	void gimmick2(){

		// The item can be taken only once: flag 29 must be 0 and itemGet(1) must report success
		// before the flag is saved and the item hidden.
		if( (FlagController.Instance.flagNo[29]==0) && GameObject.Find("ItemBoxes").GetComponent<ItemController>().itemGet(1) ){

				FlagController.Instance.saveFlag(29,1);
				bgDiffs[1].SetActive(false);
                tapAreas[1].SetActive (false);

				}				

		}

		void gimmick3(){

		  GameObject.Find("GamesceneController").GetComponent<GamesceneController>().MovePlace(9);

		}

    //ベッドをしく謎//

	private IEnumerator SofaAnim(){

		SoundController.Instance.PlaySE("futon-dive1");

		// The delayed fireworks sound runs alongside the frame loop, 0.8 seconds after the dive
		// sound.
		StartCoroutine("StartDelay", 0.8f);

    	currentClip = 0;

    // The index advances before each frame is shown. With 16 frames and isLoop false, the loop
    // waits 16 times, about 1.04 s at 0.065 s each, then breaks and calls onFinished.
    while(true) {

        yield return new WaitForSeconds(aniInterval);

        currentClip++;
        if(currentClip >= sofaClip.Length) {
            if (isLoop) {
                currentClip = 0;
            } else {
                break;
            }
        }

        spriteRenderer.sprite = sofaClip[currentClip];
    }


    if (onFinished != null) {
        onFinished();
    }

	}

	//遅れアニメ//
	private IEnumerator StartDelay(float _val)
	{
		yield return new WaitForSeconds(_val);
		SoundController.Instance.PlaySE("fireworks2");
	}
}
