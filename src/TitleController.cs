/*
 * Drives the title screen. Start localizes the new-game dialog, and both start paths play a click
 * sound and then load the game scene after one second. The new-game path first asks for
 * confirmation in a dialog whose sprites are loaded on open and unloaded on close. Restarting
 * deletes every PlayerPrefs key before the delayed load, so the game scene starts with no saved
 * state. Two share buttons open a prefilled post in an external service.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TitleController : MonoBehaviour
{
    public Button startBtn;
    public Button newGameBtn;

    public GameObject newGameDlg;
    private Sprite ngDlgBgImg;
    private Sprite btnBgImg;

    public Image ngDlgBg;
    public Image btnYesBg;
    public Image btnNoBg;
    public Text ngDlgText;
    public Text ngDlgBtnYesText;
    public Text ngDlgBtnNoText;
    public AudioSource audioSE;
    public AudioClip btnSE;

    void Awake(){
        DisplayController.AdjustCamera();
    }

    void Start(){
        newGameDlg.SetActive(false);

        String languageCode = Application.systemLanguage.ToString();

        // systemLanguage.ToString() gives the enum name, so only a Japanese system gets Japanese
        // text. Every other language falls back to English.
        if(languageCode == "Japanese"){
            ngDlgText.text = "データを初期化して\n最初から始めますか？";
            ngDlgBtnYesText.text = "はい";
            ngDlgBtnNoText.text = "いいえ";
        }else{
            ngDlgText.text = "Delete save data and\nplay new game?";
            ngDlgBtnYesText.text = "Yes";
            ngDlgBtnNoText.text = "No";
        }
    }

    public void startGame()
    {
        // レベルに音が設定されていないので自動で音が鳴らないから設定して鳴らす
        audioSE.clip = btnSE;
        audioSE.Play();

        // The one-second wait gives the click sound time to play before the scene changes.
        StartCoroutine(StartDelay(1.0f));
    }

    public void restartGame(){
        // レベルに音が設定されていないので自動で音が鳴らないから設定して鳴らす
        audioSE.clip = btnSE;
        audioSE.Play();

        // Saved data is deleted right away, before the delay, so it is already gone while the
        // sound plays.
        PlayerPrefs.DeleteAll();
        StartCoroutine(StartDelay(1.0f));
    }

    /// <summary>
    /// Both title buttons stay non-interactable until closeNgDlg runs, so neither start path can
    /// fire while the dialog is open.
    /// </summary>
    public void showNewGameDlg()
    {
        // set btn unInteractable
        startBtn.interactable = false;
        newGameBtn.interactable = false;


        ngDlgBgImg = Resources.Load<Sprite>("dialogImg/hintDlg/hintDlgBG");
        btnBgImg = Resources.Load<Sprite>("dialogImg/hintDlg/hintDlgBtn");
        ngDlgBg.sprite = ngDlgBgImg;
        btnYesBg.sprite = btnBgImg;
        btnNoBg.sprite = btnBgImg;

        newGameDlg.SetActive(true);
    }

    public void closeNgDlg()
    {
        // 閉じるときにイメージをUnloadして解放する
        newGameDlg.SetActive(false);

        // The Images are detached before UnloadAsset, so none still points at an unloaded sprite.
        ngDlgBg.sprite = null;
        btnYesBg.sprite = null;
        btnNoBg.sprite = null;
        Resources.UnloadAsset(ngDlgBgImg);
        Resources.UnloadAsset(btnBgImg);
        Resources.UnloadUnusedAssets();

        // set btn Interactable
        startBtn.interactable = true;
        newGameBtn.interactable = true;
    }

    private IEnumerator StartDelay(float _val){
        yield return new WaitForSeconds(_val);
        SceneManager.LoadScene("gameScene");
    }

    public void TweetBtn()
    {
        // EscapeURL percent-encodes the whole share text, so its spaces and embedded address
        // survive as one query value.
        Application.OpenURL("http://twitter.com/intent/tweet?text="
        + WWW.EscapeURL("Room 101 Escape - https://play.google.com/store/apps/details?id=com.synevia.room101escape"));
    }

    public void LineBtn()
    {
        Application.OpenURL("http://line.naver.jp/R/msg/text/?"
        + WWW.EscapeURL("Room 101 Escape - https://play.google.com/store/apps/details?id=com.synevia.room101escape", Encoding.UTF8));
    }
}
