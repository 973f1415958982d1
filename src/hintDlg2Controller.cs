/*
 * Fills in and shows the second hint dialog, which has two stages chosen by _hintNo. Stage 1 shows
 * the hint with an offer to watch a video for the answer; stage 2 shows both hint and answer with
 * a close button. initialSetUp loads four sprites from Resources, hides every section, turns on
 * the sections for the stage and writes the hint text and button labels for the language.
 * closeDlg2 and watchVideo2 both hide the dialog and unload those sprites. closeDlg2 then returns
 * control through HintDlgController.closeHintDlg, while watchVideo2 stops the BGM before a video.
 */
using UnityEngine;
using UnityEngine.UI;


public class hintDlg2Controller : MonoBehaviour {

	public HintDlgController hintDlgController;

	//Text
	public GameObject headerHint;
	public GameObject headerAnswer;
	public GameObject iconHint;
	public GameObject hintText;
	public GameObject answerText;
	public GameObject dlgText;
	public GameObject btnWatch;
	public GameObject btnClose1;
	public GameObject btnClose2;

	public Text textHint;
	public Text textAnswer;
	public Text textDlg;
	public Text textWatch;
	public Text textDontwatch;
	public Text textClose;

	//Image
	private Sprite dlg2BgImg;
	private Sprite dlg2BtnBgImg;
	private Sprite dlg2HeaderHimg;
	private Sprite dlg2HeaderAimg;
	public Image dlg2Bg;
	public Image btnDlg2Yes;
	public Image btnDlg2No;
	public Image btnDlg2Close;
	public Image headerHintIcon;
	public Image headerAnsIcon;

	// Use this for initialization
	public void initialSetUp(int _lang,int _gimmickNo,int _hintNo)
	{
		// The sprites are loaded on each opening and unloaded again on close or watch, so the
		// dialog holds them only while it is shown.
		dlg2BgImg = Resources.Load<Sprite> ("dialogImg/hintDlg/hintDlgBG2");
		dlg2BtnBgImg = Resources.Load<Sprite> ("dialogImg/hintDlg/hintDlgBtn");
		dlg2HeaderHimg = Resources.Load<Sprite> ("dialogImg/hintDlg/headerIconHint");
		dlg2HeaderAimg = Resources.Load<Sprite> ("dialogImg/hintDlg/headerIconAnswer");
		dlg2Bg.sprite = dlg2BgImg;
		btnDlg2Yes.sprite = dlg2BtnBgImg;
		btnDlg2No.sprite = dlg2BtnBgImg;
		btnDlg2Close.sprite = dlg2BtnBgImg;
		headerHintIcon.sprite = dlg2HeaderHimg;
		headerAnsIcon.sprite = dlg2HeaderAimg;

		// Every section starts hidden so that sections from the other stage, left by an earlier
		// opening, do not stay visible.
		headerHint.SetActive (false);
		headerAnswer.SetActive (false);
		iconHint.SetActive (false);
		hintText.SetActive (false);
		answerText.SetActive (false);
		dlgText.SetActive (false);
		btnWatch.SetActive (false);
		btnClose1.SetActive (false);
		btnClose2.SetActive (false);

		if (_hintNo == 1) {
			headerHint.SetActive (true);
			iconHint.SetActive (true);
			hintText.SetActive (true);
			dlgText.SetActive (true);
			btnWatch.SetActive (true);
			btnClose1.SetActive (true);
		} else if (_hintNo == 2) {
			headerHint.SetActive (true);
			headerAnswer.SetActive (true);
			hintText.SetActive (true);
			answerText.SetActive (true);
			btnClose2.SetActive (true);
		} else {
			// Any other _hintNo leaves all sections hidden, but the sprites are still loaded and
			// the texts still set.
			Debug.Log ("error");
		}
		setHintText (_lang, _gimmickNo, _hintNo);
		// Labels are written for both stages regardless of which buttons are active; only the
		// visible ones are seen.
		if(_lang == 0){
			textDlg.text = "答えを入手しますか？";
			textWatch.text = "見る";
			textDontwatch.text = "やめておく";
			textClose.text = "閉じる";
		}else{
			textDlg.text = "get free answer?";
			textWatch.text = "Yes";
			textDontwatch.text = "No thanks";
			textClose.text = "Close";
		}
	}

	public void openDlg2(int _lang,int _gimmickNo,int _hintNo)
	{
		initialSetUp (_lang, _gimmickNo, _hintNo);
		//ダイアログを表示
		this.gameObject.SetActive(true);
	}

	public void closeDlg2()
	{
		this.gameObject.SetActive (false);

		// The references are cleared before the four sprites loaded in initialSetUp are unloaded.
		dlg2Bg.sprite = null;
		btnDlg2Yes.sprite = null;
		btnDlg2No.sprite = null;
		btnDlg2Close.sprite = null;
		headerHintIcon.sprite = null;
		headerAnsIcon.sprite = null;
		Resources.UnloadAsset (dlg2BgImg);
		Resources.UnloadAsset (dlg2BtnBgImg);
		Resources.UnloadAsset (dlg2HeaderHimg);
		Resources.UnloadAsset (dlg2HeaderAimg);
		Resources.UnloadUnusedAssets ();
		hintDlgController.closeHintDlg();
	}

	public void watchVideo2(){
		this.gameObject.SetActive (false);

		dlg2Bg.sprite = null;
		btnDlg2Yes.sprite = null;
		btnDlg2No.sprite = null;
		btnDlg2Close.sprite = null;
		headerHintIcon.sprite = null;
		headerAnsIcon.sprite = null;

		Resources.UnloadAsset (dlg2BgImg);
		Resources.UnloadAsset (dlg2BtnBgImg);
		Resources.UnloadAsset (dlg2HeaderHimg);
		Resources.UnloadAsset (dlg2HeaderAimg);
		Resources.UnloadUnusedAssets ();

		// closeHintDlg is not called here, so input stays blocked until a video callback in
		// HintDlgController opens a dialog again.
		SoundController.Instance.StopBGM ();
	}

	private void setHintText(int _lang,int _gimmickNo,int _hintNo)
	{
		// The texts depend on gimmick numbers 0 to 5 as chosen by HintDlgController.showHintDlg;
		// any other number leaves both texts as they were.
		switch(_gimmickNo)
		{
		case 0:
			if (_lang == 0) {
				textHint.text = "白い筒を、穴が開いている黒い置物に入れて回転。";
				// Stage 1 leaves textAnswer unchanged, which has no visible effect because
				// answerText is hidden at that stage.
				if (_hintNo == 2) {
					textAnswer.text = "端末に、4273を入力。";
				}
			} else {
				textHint.text = "Put the white object into the black object which has a lot of slits. Then rotate the black object.";
				if (_hintNo == 2) {
					textAnswer.text = "Input 4273 to the terminal.";
				}
			}
			break;
		case 1:
			if (_lang == 0) {
				textHint.text = "ヒントメモの３色マークは、ソファのボタンの数。";
				if (_hintNo == 2) {
					textAnswer.text = "端末に、7334を入力。";
				}
			} else {
				textHint.text = "The marks of the memo are related to the number of buttons on the sofa.";
				if (_hintNo == 2) {
					textAnswer.text = "Input 7334 to the terminal.";
				}
			}
			break;
		case 2:
			if (_lang == 0) {
				textHint.text = "冷蔵庫の取っ手をソファの下から入手。冷蔵庫のプレートに記された順番通りに缶詰を並べ、缶詰の間をそれぞれ確認。";
				if (_hintNo == 2) {
					textAnswer.text = "端末に、383を入力。";
				}
			} else {
				textHint.text = "There is a refrigerator handle under the sofa. Set the cans in order and check between them.";
				if (_hintNo == 2) {
					textAnswer.text = "Input 383 to the terminal.";
				}
			}
			break;
		case 3:
			if (_lang == 0) {
				textHint.text = "ヒントメモの文章になるよう、皿を回転させて文字をつなげる。端末のボタンの数は９個。";
				if (_hintNo == 2) {
					textAnswer.text = "端末に、7586241を入力。";
				}
			} else {
				textHint.text = "Check the memo and rotate the dishes in order. The terminal has 9 buttons.";
				if (_hintNo == 2) {
					textAnswer.text = "Input 7586241 to the terminal.";
				}
			}
			break;
		case 4:
			if (_lang == 0) {
				textHint.text = "テレビ台の下にあるヒントメモに記されている図形は、テレビ画面の中にある。図形内の赤と青の数にチャンネルを合わせてOKボタン。";
				if (_hintNo == 2) {
					textAnswer.text = "赤2、青1にセットしてOK。赤2、青3にセットしてOK。赤4、青3にセットしてOK。";
				}
			} else {
				textHint.text = "Check the marks that has been written in the memo. Press the OK button to match the channel on the number of red and blue on the TV screen.";
				if (_hintNo == 2) {
					textAnswer.text = "Set red to 2 and blue to 1. Next, set red to 2 and blue to 3. Finally, set red to 4 and blue to 3.";
				}
			}
			break;
		case 5:
			if (_lang == 0) {
				textHint.text = "ナイフを使って扉を出します。扉の図形は、家具が出てきた壁の形。それぞれの壁の文字を確認。";
				if (_hintNo == 2) {
					textAnswer.text = "端末に、2636を入力。";
				}
			} else {
				textHint.text = "Use knife to appear the exit door. Check the letters on the each walls near the furnitures.";
				if (_hintNo == 2) {
					textAnswer.text = "Input 2636 to the terminal.";
				}
			}
			break;
		}
	}

}
