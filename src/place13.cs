/*
 * Shows a place with two saved states: its own flag at flagNo[placeNo] and flag 38. While its own
 * flag is 0, tap area 1 waits for item 5 to be selected. Using it plays a sound, saves 1 and shows
 * overlay 0, after which the same tap area plays another sound and moves to place 15. While flag
 * 38 is 0, overlay 1 and tap area 2 let item 3 be picked up, and success saves 1 and hides both.
 * Tap areas 0 and 3 move to places 14 and 23.
 */
using UnityEngine;

public class place13 : MonoBehaviour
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
    /// Read from FlagController in StartPlace; gimmick2 updates it too, so a second tap in the same
    /// visit sees the new value.
    /// </summary>
    int placeFlagNo;

    //初期準備
    public void InitialSetup() {
        placeObjects.SetActive (false);
    }

    //シーン開始時
    public void StartPlace() {
        roombg = Resources.Load<Sprite> ("roomBG/place13/place13");
        background.GetComponent<SpriteRenderer> ().sprite = roombg;
        for (int i = 0; i < bgDiffsImg.Length; i++) {
            var fileName = "roomBG/place13/place13diff" + i;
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
        tapAreas [0].SetActive (true);
        tapAreas [1].SetActive (true);
        tapAreas [2].SetActive (false);

        //初期状態
        if (placeFlagNo == 1) {
            bgDiffs [0].SetActive (true);
        }

        if (FlagController.Instance.flagNo [38] == 0) {
            bgDiffs [1].SetActive (true);
            tapAreas [2].SetActive (true);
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
        case 2:
            gimmick3();
            break;
        case 3:
            gimmick4();
            break;
        }
    }

    //ギミック
    void gimmick1() {//パソコンの映像のギミック
        GameObject.Find ("GamesceneController").GetComponent<GamesceneController> ().MovePlace (14);
    }

    void gimmick2() {
        if (placeFlagNo == 0) {
            // Checks the selected item instead of calling itemGet, so item 5 must be chosen in the
            // item boxes first, and itemUse then consumes it.
            if (GameObject.Find ("ItemBoxes").GetComponent<ItemController> ().selectedItemNo == 5) {
                SoundController.Instance.PlaySE ("key-in1");
                GameObject.Find ("ItemBoxes").GetComponent<ItemController> ().itemUse (5);
                placeFlagNo = 1;
                FlagController.Instance.saveFlag (placeNo, placeFlagNo);
                bgDiffs[0].SetActive (true);
            }
        }else if (placeFlagNo == 1) {
            SoundController.Instance.PlaySE ("refrigerator-open1");
            GameObject.Find ("GamesceneController").GetComponent<GamesceneController> ().MovePlace (15);
        }
    }

    void gimmick3() {
        // Read straight from FlagController on each tap rather than from a cached field.
        if(FlagController.Instance.flagNo [38] == 0){
            if (GameObject.Find ("ItemBoxes").GetComponent<ItemController> ().itemGet (3)) {
                FlagController.Instance.saveFlag (38, 1);
                bgDiffs [1].SetActive (false);
                tapAreas [2].SetActive (false);
            }
        }
    }

    void gimmick4() {
        GameObject.Find ("GamesceneController").GetComponent<GamesceneController> ().MovePlace (23);
    }

}
