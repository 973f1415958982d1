/*
 * Fills in and shows the first hint dialog, whose buttons and text depend on the language and
 * gimmick numbers passed in. initialSetUp loads the background and button sprites from Resources
 * and picks one of three layouts. closeDlg1 and watchVideo1 both hide the dialog, clear the sprite
 * references and unload the sprites. closeDlg1 then hands control back to HintDlgController, while
 * watchVideo1 stops the BGM before a rewarded video.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Ask-for-hint dialog; _lang 0 is Japanese, else English, and _gimmickNo is -1 for a failed ad
/// load.
/// </summary>
public class HintDlg1Controller : MonoBehaviour {

	public HintDlgController hintDlgController;

	//show
	public Text textDlg;
	public Text textWatch;
	public Text textDontwatch;
	public Text textDlg1Close;

	public GameObject btnWatch;
	public GameObject btnDWatch;
	public GameObject btnClose;

	//Image
	private Sprite dlg1BgImg;
	private Sprite dlg1BtnBgImg;
	public Image dlg1Bg;
	public Image btnDlg1Yes;
	public Image btnDlg1No;
	public Image btnDlg1Close;


	// Use this for initialization
	public void initialSetUp(int _lang,int _gimmickNo)
	{
		dlg1BgImg = Resources.Load<Sprite>("dialogImg/hintDlg/hintDlgBG");
		dlg1BtnBgImg = Resources.Load<Sprite>("dialogImg/hintDlg/hintDlgBtn");
		dlg1Bg.sprite = dlg1BgImg;
		btnDlg1Yes.sprite = dlg1BtnBgImg;
		btnDlg1No.sprite = dlg1BtnBgImg;
		btnDlg1Close.sprite = dlg1BtnBgImg;

		// Every button starts hidden so that a layout left over from an earlier opening does not
		// stay visible; each branch below turns on only its own buttons.
		btnWatch.SetActive (false);
		btnDWatch.SetActive (false);
		btnClose.SetActive (false);
		if (_gimmickNo == -1) {
			btnClose.SetActive (true);
			if (_lang == 0) {
				textDlg.text = "広告の読み込みに失敗しました";
				textDlg1Close.text = "閉じる";
			} else {
				textDlg.text = "Fail to load an ad.";
				textDlg1Close.text = "Close";
			}
		} else if (_gimmickNo == 6) {
			btnClose.SetActive (true);
			if (_lang == 0) {
				textDlg.text = "扉を開けて脱出しましょう！";
				textDlg1Close.text = "閉じる";
			} else {
				textDlg.text = "Open the door and escape!";
				textDlg1Close.text = "Close";
			}
		} else {
			btnWatch.SetActive (true);
			btnDWatch.SetActive (true);
			if (_lang == 0) {
				textDlg.text = "ヒントを入手しますか？";
				textWatch.text = "見る";
				textDontwatch.text = "やめておく";
			} else {
				textDlg.text = "get free hint?";
				textWatch.text = "Yes";
				textDontwatch.text = "No thanks";
			}
		}
	}

	public void openDlg1(int _lang,int _gimmickNo)
	{
		initialSetUp (_lang, _gimmickNo);
		//ダイアログを表示
		this.gameObject.SetActive(true);
	}

	public void closeDlg1()
	{
		this.gameObject.SetActive (false);
		// The Image references are cleared before the unload so that no Image still points at a
		// released sprite.
		dlg1Bg.sprite = null;
		btnDlg1Yes.sprite = null;
		btnDlg1No.sprite = null;
		btnDlg1Close.sprite = null;
		Resources.UnloadAsset (dlg1BgImg);
		Resources.UnloadAsset (dlg1BtnBgImg);
		Resources.UnloadUnusedAssets ();
		hintDlgController.closeHintDlg();
	}

	public void watchVideo1(){
		this.gameObject.SetActive (false);
		dlg1Bg.sprite = null;
		btnDlg1Yes.sprite = null;
		btnDlg1No.sprite = null;
		btnDlg1Close.sprite = null;

		Resources.UnloadAsset (dlg1BgImg);
		Resources.UnloadAsset (dlg1BtnBgImg);
		Resources.UnloadUnusedAssets ();

		// closeHintDlg is not called here, so dialog mode and the disabled move buttons stay as
		// they are while the video plays.
		SoundController.Instance.StopBGM ();
	}
}
