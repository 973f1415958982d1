/*
 * Runs a numeric keypad dialog for five code puzzles. numpadOpen loads its sprites, records the
 * active puzzle, locks movement and sets dialog mode. addNum then buffers up to seven digits and
 * shows them, and checkAns compares the buffer with that puzzle's fixed answer. A correct code
 * saves a flag and shows the success image; after one second the dialog closes and the game moves
 * to another place. numpadClose reverses the open step and unloads the sprites.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NumpadController : MonoBehaviour
{

public MainUIManager mainUIManager;

//数字パネルNo

private int gimmickNum;

//入力回数//

private int inputCnt;

	/// <summary>
	/// Answer sequences by puzzle number: puzzle 0 uses ansGimmick1, and so on up to puzzle 4,
	/// which uses ansGimmick5. Lengths run from 3 to 7 digits, and 7 is also the size of inputNums.
	/// </summary>
	private static int[] ansGimmick1 = {4,2,7,3};

	private static int[] ansGimmick2 = {7,3,3,4};

	private static int[] ansGimmick3 = {3,8,3};

	private static int[] ansGimmick4 = {7,5,8,6,2,4,1};

	private static int[] ansGimmick5 = {2,6,3,6};

	//数字パネルの数字//
	[SerializeField]
	private int[] inputNums = new int[7];

public Image numpadBG;

public Button[] numpadBtns;

public Image[] dispNums;

public GameObject dispGood;

public Button btnOK;

public Image btnDlgClose;

//テクスチャのバインド//
private Sprite numpadBGImg;

private Sprite btnOkImg;

private Sprite dispGoodImg;

private Sprite btnDlgCloseImg;

/// <summary>
/// Holds one sprite per digit from 0 to 9, indexed directly by the digit value, so addNum needs
/// values from 0 to 9.
/// </summary>
private Sprite[] dispNumImgs = new Sprite[10];

/// <summary>
/// Holds one sprite per keypad button, so numpadBtns must have at most nine entries.
/// </summary>
private Sprite[] btnImgs = new Sprite[9];

public HintDlgController hintDlgController;

public void InitialSetUp(){
	
numpadClose();
resetInputNums();
	
}

//数字パネルを開く//
public void numpadOpen(int val){

	//画像ロード//

	numpadBGImg = Resources.Load<Sprite>("dialogImg/numpadImg/numpadBG");
	numpadBG.GetComponent<Image>().sprite = numpadBGImg;

	btnOkImg = Resources.Load<Sprite>("dialogImg/numpadImg/numpadNumBtnOK");	
	btnOK.GetComponent<Image>().sprite = btnOkImg;

	btnDlgCloseImg = Resources.Load<Sprite>("dialogImg/numpadImg/btnDlgClose");	
	btnDlgClose.GetComponent<Image>().sprite = btnDlgCloseImg;

	dispGoodImg = Resources.Load<Sprite>("dialogImg/numpadImg/numpadNumDispGood");
	dispGood.GetComponent<Image>().sprite = dispGoodImg;

	// Puzzle 4 uses a separate set of button faces numbered from 1, and the other puzzles use the
	// set numbered from 0.
	if(val==4){
		for(int i=0; i<numpadBtns.Length; i++)
		{
			btnImgs[i] = Resources.Load<Sprite>("dialogImg/numpadImg/numpadBtnEX" + (i+1));
			numpadBtns[i].GetComponent<Image>().sprite = btnImgs[i];
		}

	}else{

		for(int i=0; i<numpadBtns.Length; i++)
		{
			btnImgs[i] = Resources.Load<Sprite>("dialogImg/numpadImg/numpadBtn" + i);
			numpadBtns[i].GetComponent<Image>().sprite = btnImgs[i];
		}

	}

	for(int i=0; i<dispNumImgs.Length; i++){

		dispNumImgs[i] = Resources.Load<Sprite>("dialogImg/numpadImg/numpadNumDisp" + i);

		}

	//表示//
	gimmickNum = val;
	inputCnt = 0;
	dispGood.SetActive (false);
	for(int i=0; i<dispNums.Length; i++)
	{
		dispNums [i].sprite = dispNumImgs[0];
	}

	// Dialog mode is set and the movement buttons are disabled so the player cannot change place
	// while the keypad is up; numpadClose undoes both.
	GameObject.Find("GamesceneController").GetComponent<GamesceneController>().isDialogMode = true;
	
	for(int i=0; i<mainUIManager.moveBtns.Length; i++)
		{
			mainUIManager.moveBtns[i].enabled = false;
		}

	//ボタン有効化//
	enableBtns();
	gameObject.SetActive (true);

}

//数字パネルを閉じる//
public void numpadClose(){
	
	// Undoes numpadOpen. Sprites are detached before their assets are unloaded, then
	// UnloadUnusedAssets frees anything left unreferenced.
	gameObject.SetActive (false);

	GameObject.Find("GamesceneController").GetComponent<GamesceneController>().isDialogMode = false;
	
	for(int i=0; i<mainUIManager.moveBtns.Length; i++)
		{
			mainUIManager.moveBtns[i].enabled = true;
		}

	//画像アンバインド//

	numpadBG.GetComponent<Image>().sprite = null;
	Resources.UnloadAsset (numpadBGImg);

	btnOK.GetComponent<Image>().sprite = null;
	Resources.UnloadAsset (btnOkImg);

	dispGood.GetComponent<Image>().sprite=null;
	Resources.UnloadAsset (dispGoodImg);

	for(int i=0; i<numpadBtns.Length; i++)
	{
		numpadBtns[i].GetComponent<Image>().sprite = null;
		Resources.UnloadAsset(btnImgs[i]);
	}

	for(int i=0; i<dispNums.Length; i++){
		dispNums[i].sprite = null;
	}

	for(int i=0; i<dispNumImgs.Length; i++){
			Resources.UnloadAsset(dispNumImgs[i]);
		}

	Resources.UnloadUnusedAssets();


	}

	//各ギミック答え合わせ//

	public void checkAns(){

		int correct = 0;

		//ギミックNo0//

		switch(gimmickNum){

		case 0:

			//答え合わせ判定//

			if(inputCnt == ansGimmick1.Length){

				for(int i=0; i<ansGimmick1.Length; i++){
					if( inputNums[i] == ansGimmick1[i] ){
						correct++;
					}
				}

				if( correct == ansGimmick1.Length ){

					FlagController.Instance.saveFlag(51,1);
					hintDlgController.initHintstatus();
					SoundController.Instance.PlaySE("correct2");
					dispGood.SetActive (true);
					disableBtns();
					StartCoroutine(StartDelay(1f,0));

				}else{

					SoundController.Instance.PlaySE("cancel2");
					resetInputNums();

				}

			}else{

				SoundController.Instance.PlaySE("cancel2");
				resetInputNums();

			}

			break;

			//ギミックNo1//

		case 1:

			//答え合わせ判定//

			if(inputCnt == ansGimmick2.Length){

				for(int i=0; i<ansGimmick2.Length; i++){
					if( inputNums[i] == ansGimmick2[i] ){
						correct++;
					}
				}

				if( correct == ansGimmick2.Length ){

					FlagController.Instance.saveFlag(52,1);
					hintDlgController.initHintstatus();
					SoundController.Instance.PlaySE("correct2");
					dispGood.SetActive (true);
					disableBtns();
					StartCoroutine(StartDelay(1f,3));

				}else{

					SoundController.Instance.PlaySE("cancel2");
					resetInputNums();

				}

			}else{

				SoundController.Instance.PlaySE("cancel2");
				resetInputNums();

			}


			break;

			//ギミックNo2//

		case 2:

			//答え合わせ判定//

			if(inputCnt == ansGimmick3.Length){

				for(int i=0; i<ansGimmick3.Length; i++){
					if( inputNums[i] == ansGimmick3[i] ){
						correct++;
					}
				}

				if( correct == ansGimmick3.Length ){

					FlagController.Instance.saveFlag(53,1);
					hintDlgController.initHintstatus();
					SoundController.Instance.PlaySE("correct2");
					dispGood.SetActive (true);
					disableBtns();
					StartCoroutine(StartDelay(1f,1));

				}else{

					SoundController.Instance.PlaySE("cancel2");
					resetInputNums();

				}

			}else{

				SoundController.Instance.PlaySE("cancel2");
				resetInputNums();

			}


			break;

			//ギミックNo3//

		case 3:

			//答え合わせ判定//

			if(inputCnt == ansGimmick4.Length){

				for(int i=0; i<ansGimmick4.Length; i++){
					if( inputNums[i] == ansGimmick4[i] ){
						correct++;
					}
				}

				if( correct == ansGimmick4.Length ){

					FlagController.Instance.saveFlag(54,1);
					hintDlgController.initHintstatus();
					SoundController.Instance.PlaySE("correct2");
					dispGood.SetActive (true);
					disableBtns();
					StartCoroutine(StartDelay(1f,2));

				}else{

					SoundController.Instance.PlaySE("cancel2");
					resetInputNums();

				}

			}else{

				SoundController.Instance.PlaySE("cancel2");
				resetInputNums();

			}


			break;

			//ギミックNo4//

		case 4:

			//答え合わせ判定//

			if(inputCnt == ansGimmick5.Length){

				for(int i=0; i<ansGimmick5.Length; i++){
					if( inputNums[i] == ansGimmick5[i] ){
						correct++;
					}
				}

				if( correct == ansGimmick5.Length ){

					FlagController.Instance.saveFlag(25,1);
					hintDlgController.initHintstatus();
					SoundController.Instance.PlaySE("correct2");
					dispGood.SetActive (true);
					disableBtns();
					StartCoroutine(StartDelay(1f,25));

				}else{

					SoundController.Instance.PlaySE("cancel2");
					resetInputNums();

				}

			}else{

				SoundController.Instance.PlaySE("cancel2");
				resetInputNums();

			}


			break;

		}

	}

	//テンキーを入力してゆく//
	public void addNum(int val){
		
			SoundController.Instance.PlaySE("shoulder-touch1");

		// An eighth digit starts a new entry instead of overflowing the seven-slot buffer, so it
		// becomes the first digit.
		if(inputCnt == 7){

			resetInputNums();

		}

		inputNums[inputCnt]=val;

		if(inputCnt==0){
			
			dispNums[0].sprite = dispNumImgs[val];

		}else{

			// Redraws every entered digit from right to left: the newest goes to dispNums[0] and
			// the oldest to dispNums[inputCnt]. After entering 4 then 2, slot 0 shows 2 and slot 1
			// shows 4.
			for(int i=0; i<inputCnt+1; i++)
			{
				dispNums[inputCnt-i].sprite=dispNumImgs[inputNums[i]];
			}
		}

		inputCnt++;
	}

	//入力値をリセット//
	private void resetInputNums(){

		inputCnt = 0;

		for(int i=0; i<inputNums.Length; i++){

			inputNums[i]=0;

		}

		for(int i=0; i<dispNums.Length; i++){
			dispNums[i].sprite = dispNumImgs[0];
		}

	}

	//ボタン機能を無効化//
	private void disableBtns(){

		for(int i=0; i<numpadBtns.Length; i++ )
		{

			numpadBtns[i].interactable = false;

		}

		btnOK.interactable = false;

	}

	//ボタン機能を有効化//
	private void enableBtns(){

		for(int i=0; i<numpadBtns.Length; i++ )
		{

			numpadBtns[i].interactable = true;

		}

		btnOK.interactable = true;

	}
	
/// <summary>
/// Waits _val seconds, closes the keypad, then asks the game controller to move to place _val2.
/// </summary>
private IEnumerator StartDelay(float _val, int _val2)
{
    yield return new WaitForSeconds(_val);
	numpadClose();
	GameObject.Find("GamesceneController").GetComponent<GamesceneController>().MovePlace(_val2);
}


}
