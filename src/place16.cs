/*
 * Shows a place with a door-key pickup and four slots where items 6 to 9 can be placed and taken
 * back. The key uses the flag at flagNo[placeNo]: 0 shows bgDiffs 0 and tap area 0, and picking up
 * item 7 saves 1. The slots live in flags 34 to 37, which place15 also draws. gimmick2 writes the
 * item number plus 1 on placing and 0 on taking back, and StartPlace redraws bgDiffs 1 to 4 from
 * the same values.
 */
using UnityEngine;

public class place16 : MonoBehaviour
{

    public int placeNo;
    public GameObject placeObjects;
    Sprite roombg;
    public GameObject background;
    public GameObject[] tapAreas;
    static int flagStartNo = 34; //壷のフラグスタート番号 (34-37)まで

    /// <summary>
    /// Sprite 0 is the key overlay, and slot k uses sprites 1+4k to 4+4k, one for each of items 6
    /// to 9, up to sprite 16.
    /// </summary>
    Sprite[] bgDiffsImg = new Sprite[17]; //Sprite 配列形式で定義
    public GameObject[] bgDiffs; //背景以外の分は SetActive で制御
    public GameObject leftMovePlaceNo, centerMovePlaceNo, rightMovePlaceNo;
    /// <summary>
    /// Cached in StartPlace from flagNo[placeNo] and updated together with the saved flag by
    /// gimmick1.
    /// </summary>
    int placeFlagNo;

    //初期準備
    public void InitialSetup() {
        placeObjects.SetActive (false);
    }

    //シーン開始時
    public void StartPlace() {
        roombg = Resources.Load<Sprite> ("roomBG/place16/place16");
        background.GetComponent<SpriteRenderer> ().sprite = roombg;
        for (int i = 0; i < bgDiffsImg.Length; i++) {
            var fileName = "roomBG/place16/place16diff" + i;
            bgDiffsImg[i] = Resources.Load<Sprite> (fileName);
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
        bgDiffs [1].SetActive (true);
        bgDiffs [2].SetActive (true);
        bgDiffs [3].SetActive (true);
        bgDiffs [4].SetActive (false);
        tapAreas [0].SetActive (false);
        tapAreas [1].SetActive (true);
        tapAreas [2].SetActive (true);
        tapAreas [3].SetActive (true);
        tapAreas [4].SetActive (false);

        //初期状態
        if (placeFlagNo == 0) {
            bgDiffs [0].GetComponent<SpriteRenderer> ().sprite = bgDiffsImg [0];
            bgDiffs [0].SetActive (true);  //ドアの鍵画像
            tapAreas [0].SetActive (true); //ドアの鍵
            tapAreas [4].SetActive (false);
        }
        // The slot code below then overwrites bgDiffs 4's sprite with slot 3's content, or null
        // when that slot is empty.
        if (placeFlagNo == 1) {
            bgDiffs [0].GetComponent<SpriteRenderer> ().sprite = null;  //ドア
            bgDiffs [0].SetActive (false);
            bgDiffs [4].SetActive (true);  //ドアの鍵画像(取った後)
            tapAreas [4].SetActive (true); //ドアの鍵(取った後)
        }

        /*--------------動的インベントリ実装----------------*/
        //インベントリの取得
        int[] f_img = new int[4];
        for (int i = 0; i < f_img.Length; i++) {
            f_img [i] = FlagController.Instance.flagNo [i + flagStartNo];
        }
        // A stored value v picks sprite v - 6 + 4k, the same as gimmick2's itemNo - 5 + 4k because
        // v is itemNo + 1; item 7 in slot 2 stores 8 and gives sprite 8 - 6 + 8 = 10 either way.
        if (f_img [0] > 0) {
            bgDiffs [1].GetComponent<SpriteRenderer> ().sprite = bgDiffsImg [f_img [0] - 6];
        } else if (f_img [0] == 0) {
            bgDiffs [1].GetComponent<SpriteRenderer> ().sprite = null;
        }
        if (f_img [1] > 0) {
            bgDiffs [2].GetComponent<SpriteRenderer> ().sprite = bgDiffsImg [f_img [1] - 6 + 4];
        } else if (f_img [1] == 0) {
            bgDiffs [2].GetComponent<SpriteRenderer> ().sprite = null;
        }
        if (f_img [2] > 0) {
            bgDiffs [3].GetComponent<SpriteRenderer> ().sprite = bgDiffsImg [f_img [2] - 6 + 8];
        } else if (f_img [2] == 0) {
            bgDiffs [3].GetComponent<SpriteRenderer> ().sprite = null;
        }
        if (f_img [3] > 0) {
            bgDiffs [4].GetComponent<SpriteRenderer> ().sprite = bgDiffsImg [f_img [3] - 6 + 12];
        } else if (f_img [3] == 0) {
            bgDiffs [4].GetComponent<SpriteRenderer> ().sprite = null;
        }
    }

    //シーン終了時
    public void EndPlace() {
        placeObjects.SetActive (false);
        background.GetComponent<SpriteRenderer> ().sprite = null;
        Resources.UnloadAsset (roombg);
        for (int i = 0; i < bgDiffs.Length; i++) {
            bgDiffs [i].GetComponent<SpriteRenderer> ().sprite = null;
        }
        for (int i = 0; i < bgDiffsImg.Length; i++) {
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

        // Tap areas 1 to 4 map to slots 0 to 3.
        switch (no) {
        case 0:
            gimmick1();
            break;
        case 1:
            gimmick2(0);
            break;
        case 2:
            gimmick2(1);
            break;
        case 3:
            gimmick2(2);
            break;
        case 4:
            gimmick2(3);
            break;
        }
    }

    //ギミック
    void gimmick1() {
        // Everything here runs only when itemGet succeeds, so a failed pickup can be tried again.
        if (placeFlagNo == 0) {
            if (GameObject.Find ("ItemBoxes").GetComponent<ItemController> ().itemGet (7)) {
                bgDiffs [0].SetActive (false);
                tapAreas [0].SetActive (false);
                bgDiffs [4].SetActive (true);
                tapAreas [4].SetActive (true);
                placeFlagNo = 1;
                FlagController.Instance.saveFlag (placeNo, placeFlagNo);
            }

        }
    }

    //インベントリ列の管理メソッド
    void gimmick2(int _val) {
        // itemNo is read once and only items 6 to 9 pass the check below; any other selection
        // leaves an empty slot as it is.
        int itemNo = GameObject.Find ("ItemBoxes").GetComponent<ItemController> ().selectedItemNo;
        // An empty slot (0) takes the selected item and a filled slot gives its item back, so one
        // tap area toggles its slot.
        if (FlagController.Instance.flagNo [flagStartNo + _val] == 0) {
            if (itemNo < 10 && itemNo > 5) {
                // Storing itemNo + 1 keeps 0 free to mean empty, and the item is recovered as the
                // stored value minus 1.
                FlagController.Instance.saveFlag (flagStartNo + _val, itemNo + 1);
                SoundController.Instance.PlaySE ("shoulder-touch1");
                GameObject.Find ("ItemBoxes").GetComponent<ItemController> ().itemUse (itemNo);
                bgDiffs [_val + 1].GetComponent<SpriteRenderer> ().sprite = bgDiffsImg [itemNo - 5 + _val * 4];
            }
        } else if (FlagController.Instance.flagNo [flagStartNo + _val] > 0) {
            // The slot is cleared only when itemGet succeeds, so a refused return leaves the item
            // shown in the slot.
            if (GameObject.Find ("ItemBoxes").GetComponent<ItemController> ().itemGet (FlagController.Instance.flagNo [flagStartNo + _val] - 1)) {
                FlagController.Instance.saveFlag (flagStartNo + _val, 0);
                bgDiffs [_val + 1].GetComponent<SpriteRenderer> ().sprite = null;
            }
        }
    }

    /// <summary>
    /// Turns tap areas 1 to 4 off together and leaves tap area 0 as it is.
    /// </summary>
    void disableTapAreas() {
        tapAreas [1].SetActive (false);
        tapAreas [2].SetActive (false);
        tapAreas [3].SetActive (false);
        tapAreas [4].SetActive (false);
    }

    /// <summary>
    /// Turns tap areas 1 to 4 back on, including tap area 4 whatever the pickup flag is.
    /// </summary>
    void enableTapAreas() {
        tapAreas [1].SetActive (true);
        tapAreas [2].SetActive (true);
        tapAreas [3].SetActive (true);
        tapAreas [4].SetActive (true);
    }
}
