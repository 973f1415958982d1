/*
 * Coordinates the hint flow: initialSetUp blocks scene input and picks a language, then
 * showHintDlg finds the current gimmick from FlagController flags. It opens the ask dialog or the
 * hint/answer dialog depending on how many hints were already taken. A completed Chartboost
 * rewarded video raises the stored hint count for that gimmick, restores the BGM and reopens the
 * dialog one stage further. A failed load reopens the first dialog in its failure layout.
 * gimmickNo, hintNo and langNo are shared state: showHintDlg and initialSetUp set them, and the
 * callbacks read them.
 */
using UnityEngine;
using UnityEngine.UI;
using ChartboostSDK;

public class HintDlgController : MonoBehaviour {

    public MainUIManager mainUIManager;
    public HintDlg1Controller hintDlg1;
    public hintDlg2Controller hintDlg2;

    private int gimmickNo;
    private int hintNo;
    private int langNo;


	// Use this for initialization
	void Start () {
		// The events are static and outlive the scene, so OnDestroy removes the handlers.
		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
		Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
	}

	void OnDestroy () {
		Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
		Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
	}
    public void showHintDlg()
    {
        gimmickNo = 0;
        hintNo = 0;
        // Flags 51 to 54, then 19 and 25, are tested in order and the first passing test picks the
        // gimmick; its paired flag from 56 to 61 holds how many hints were taken.
        if (FlagController.Instance.flagNo[51] == 0)
        {
            gimmickNo = 0;
            hintNo = FlagController.Instance.flagNo[56];
        }
        else if (FlagController.Instance.flagNo[52] == 0)
        {
            gimmickNo = 1;
            hintNo = FlagController.Instance.flagNo[57];
        }
        else if (FlagController.Instance.flagNo[53] == 0)
        {
            gimmickNo = 2;
            hintNo = FlagController.Instance.flagNo[58];
        }
        else if (FlagController.Instance.flagNo[54] == 0)
        {
            gimmickNo = 3;
            hintNo = FlagController.Instance.flagNo[59];
        }
        else if (FlagController.Instance.flagNo[19] < 3)
        {
            gimmickNo = 4;
            hintNo = FlagController.Instance.flagNo[60];
        }
        //ナイフ
        else if (FlagController.Instance.flagNo[25] == 0)
        {
            gimmickNo = 5;
            hintNo = FlagController.Instance.flagNo[61];
        }
        //全クリ
        else
        {
            gimmickNo = 6;
            hintNo = 0;
        }

        // A hintNo of 0 opens the ask dialog, and 1 or 2 open hintDlg2 at the hint-only or
        // hint-plus-answer stage; a larger stored count opens nothing, leaving this controller
        // active with no dialog shown.
        switch (hintNo)
        {
            case 0:
                hintDlg1.openDlg1(langNo,gimmickNo);
                break;
            case 1:
                hintDlg2.openDlg2(langNo, gimmickNo, hintNo);
                break;
            case 2:
                hintDlg2.openDlg2(langNo, gimmickNo, hintNo);
                break;
            default:
                break;
        }
    }

    public void closeHintDlg()
    {
	gameObject.SetActive(false);
        // GameObject.Find runs on each call, and if no object with this name exists, GetComponent
        // on the null result throws.
        GameObject.Find("GamesceneController").GetComponent<GamesceneController>().isDialogMode = false;
		//ヒントを見終わったから、操作をもどすよ
		for (int i = 0; i < mainUIManager.moveBtns.Length; i++) {
			mainUIManager.moveBtns [i].enabled = true;
		}
    }


    public void initialSetUp()
    {
        GameObject.Find("GamesceneController").GetComponent<GamesceneController>().isDialogMode = true;
		//ヒントを見るから、操作を受け付けないようにするよ
		for (int i = 0; i < mainUIManager.moveBtns.Length; i++) {
			mainUIManager.moveBtns [i].enabled = false;
		}
		string language = Application.systemLanguage.ToString();
		// Any system language other than Japanese falls back to 1, the English texts.
		if (language == "Japanese")
		{
			langNo = 0;
		}
		else
		{
			langNo = 1;
		}
		//ダイアログを表示
		this.gameObject.SetActive(true);
		showHintDlg ();
	}

    public void updateHintStatus()
    {
        // Example: gimmick 2 with hintNo 1 saves 2 to flag 58, so the next showHintDlg opens the
        // answer stage. Gimmick 6 matches no case and saves nothing.
        hintNo++;
        switch(gimmickNo)
        {
            case 0:
                FlagController.Instance.saveFlag(56, hintNo);
                break;
            case 1:
                FlagController.Instance.saveFlag(57, hintNo);
                break;
            case 2:
                FlagController.Instance.saveFlag(58, hintNo);
                break;
            case 3:
                FlagController.Instance.saveFlag(59, hintNo);
                break;
            case 4:
                FlagController.Instance.saveFlag(60, hintNo);
                break;
            case 5:
                FlagController.Instance.saveFlag(61, hintNo);
                break;
        }
    }
    public void initHintstatus()
    {
        gimmickNo = 0;
        hintNo = 0;
    }

    public void showChartboostAd()
    {
        Chartboost.showRewardedVideo(CBLocation.Default);
    }

    //動画を見終わったら、ヒントを進めてBGMを戻し、ヒントを表示
    void didCompleteRewardedVideo(CBLocation _location, int _reward)
    {
        updateHintStatus();
        SoundController.Instance.PlayBGM(GamesceneController.bgmName);
        showHintDlg();
    }

    //動画の読み込みに失敗
    void didFailToLoadRewardedVideo(CBLocation _location, CBImpressionError _error)
    {
        // A gimmick number of -1 selects the failure layout, whose close button returns through
        // closeHintDlg.
        hintDlg1.openDlg1(langNo, -1);
    }
}
