/*
 * Shows one place whose state is one saved flag, FlagController.flagNo[placeNo]. While it is 0,
 * StartPlace shows overlays 0 and 1 and tap area 0 so item 5 can be picked up here. Tapping area 0
 * tries to get item 5, and only on success saves flag 1 and hides those objects, so the pickup
 * lasts across visits. Tap area 1 moves to place 9, and EndPlace clears and unloads the sprites
 * that StartPlace loaded.
 */
using UnityEngine;

public class place12 : MonoBehaviour
{

    public int placeNo;
    public GameObject placeObjects;
    Sprite roombg;
    public GameObject background;
    public GameObject[] tapAreas;
    Sprite[] bgDiffsImg = new Sprite[2]; //Sprite 配列形式で定義
    public GameObject[] bgDiffs; //背景以外の分は SetActive で制御
    public GameObject leftMovePlaceNo, centerMovePlaceNo, rightMovePlaceNo;

    /// <summary>
    /// Cached copy of the saved flag, read in StartPlace, so gimmick1 relies on StartPlace having
    /// run first.
    /// </summary>
    int placeFlagNo;

    //初期準備
    public void InitialSetup() {
        placeObjects.SetActive (false);
    }

    //シーン開始時
    public void StartPlace() {
        roombg = Resources.Load<Sprite> ("roomBG/place12/place12");
        background.GetComponent<SpriteRenderer> ().sprite = roombg;
        for (int i = 0; i < bgDiffsImg.Length; i++) {
            var fileName = "roomBG/place12/place12diff" + i;
            bgDiffsImg[i] = Resources.Load<Sprite> (fileName);
            bgDiffs [i].GetComponent<SpriteRenderer> ().sprite = bgDiffsImg[i];
        }

        placeObjects.SetActive (true);

        //移動先を指定
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetLeftMovePlaceNo(leftMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetCenterMovePlaceNo(centerMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetRightMovePlaceNo(rightMovePlaceNo);

        //描写フラグの取得
        placeFlagNo = FlagController.Instance.flagNo [placeNo];

        //初期状態
        bgDiffs [0].SetActive (false);
        bgDiffs [1].SetActive (false);
        tapAreas [0].SetActive (false);
        tapAreas [1].SetActive (true);

        //初期状態
        if (placeFlagNo == 0) {
            bgDiffs [0].SetActive (true);
            bgDiffs [1].SetActive (true);
            tapAreas [0].SetActive (true);
        }

    }

    //シーン終了時
    public void EndPlace() {
        placeObjects.SetActive (false);
        background.GetComponent<SpriteRenderer> ().sprite = null;
        Resources.UnloadAsset (roombg);
        for (int i = 0; i < bgDiffsImg.Length; i++) {
            bgDiffs [i].GetComponent<SpriteRenderer> ().sprite = null;
            Resources.UnloadAsset (bgDiffsImg [i]);
        }
        Resources.UnloadUnusedAssets ();
    }

    //タップ時
    public void doGimmick (GameObject _obj) {
        int no = -1;
        for (int i = 0; i < tapAreas.Length; i++) {
            if (tapAreas [i].name == _obj.name) {
                no = i;
            }
        }

        switch (no) {
        case 0:
            gimmick1();
            break;
        case 1:
            gimmick2();
            break;
        }
    }

    //ギミック
    void gimmick1() {//監視カメラの映像のギミック
        if (placeFlagNo == 0) {
            // itemGet's result gates the change, so a failed pickup leaves the flag and the view
            // as they were and the tap can be repeated.
            if (GameObject.Find ("ItemBoxes").GetComponent<ItemController> ().itemGet (5)) {
                placeFlagNo = 1;
                // The local copy and the saved flag change together, so later taps in this visit
                // and the next StartPlace agree.
                FlagController.Instance.saveFlag (placeNo, placeFlagNo);
                bgDiffs [0].SetActive (false);
                bgDiffs [1].SetActive (false);
                tapAreas [0].SetActive (false);
            }
        }
    }

    void gimmick2() {
        GameObject.Find ("GamesceneController").GetComponent<GamesceneController> ().MovePlace (9);
    }

}
