/*
 * Shows a place with three one-time pickups and a four-slot display. While flags 31, 32 and 33 are
 * 0, overlays 0 to 2 and tap areas 1 to 3 are shown, and tapping tries to get items 6, 8 and 9; on
 * success the flag becomes 1 and the pair is hidden. The slot display only reads flags 34 to 37,
 * which place16.gimmick2 writes; nothing here changes them. Tap area 0 moves to place 16. EndPlace
 * clears every renderer and then unloads all 19 sprites.
 */
using UnityEngine;

public class place15 : MonoBehaviour
{

    public int placeNo;
    public GameObject placeObjects;
    Sprite roombg;
    public GameObject background;
    public GameObject[] tapAreas;
    /// <summary>
    /// Flags 34 to 37 hold one slot each: 0 for empty, otherwise the value place16 writes, which is
    /// the item number plus 1.
    /// </summary>
    static int flagStartNo = 34; //壷のフラグスタート番号 (34-37)まで

    /// <summary>
    /// Sprites 0 to 2 are the fixed overlays and slot k uses sprites 3+4k to 6+4k; sprite 16 is
    /// also drawn for an empty slot 3 while flag 16 is 0.
    /// </summary>
    Sprite[] bgDiffsImg = new Sprite[19]; //Sprite 配列形式で定義
    public GameObject[] bgDiffs; //背景以外の分は SetActive で制御
    public GameObject leftMovePlaceNo, centerMovePlaceNo, rightMovePlaceNo;

    //初期準備
    public void InitialSetup() {
        placeObjects.SetActive (false);
    }

    //シーン開始時
    public void StartPlace() {
        roombg = Resources.Load<Sprite> ("roomBG/place15/place15");
        background.GetComponent<SpriteRenderer> ().sprite = roombg;
        for (int i = 0; i < bgDiffsImg.Length; i++) {
            var fileName = "roomBG/place15/place15diff" + i;
            bgDiffsImg[i] = Resources.Load<Sprite> (fileName);
        }

        // Only three sprites are bound here; bgDiffs 3 to 6 get theirs from the slot flags further
        // down.
        bgDiffs [0].GetComponent<SpriteRenderer> ().sprite = bgDiffsImg [0]; //窓の鍵がかかった状態の画像
        bgDiffs [1].GetComponent<SpriteRenderer> ().sprite = bgDiffsImg [1]; //空の壷の画像
        bgDiffs [2].GetComponent<SpriteRenderer> ().sprite = bgDiffsImg [2]; //電池の切れたラジオの画像

        placeObjects.SetActive (true);

        //移動先を指定
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetLeftMovePlaceNo(leftMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetCenterMovePlaceNo(centerMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetRightMovePlaceNo(rightMovePlaceNo);

        //初期状態
        bgDiffs [0].SetActive (false);
        bgDiffs [1].SetActive (false);
        bgDiffs [2].SetActive (false);
        bgDiffs [3].SetActive (true);
        bgDiffs [4].SetActive (true);
        bgDiffs [5].SetActive (true);
        bgDiffs [6].SetActive (true);
        tapAreas [0].SetActive (true);
        tapAreas [1].SetActive (false);
        tapAreas [2].SetActive (false);
        tapAreas [3].SetActive (false);


        //窓の描写
        if (FlagController.Instance.flagNo [31] == 0) {
            bgDiffs [0].SetActive (true);
            tapAreas [1].SetActive (true);
        }
        //壷
        if (FlagController.Instance.flagNo [32] == 0) {
            bgDiffs [1].SetActive (true);
            tapAreas [2].SetActive (true);
        }
        //ラジオ
        if (FlagController.Instance.flagNo [33] == 0) {
            bgDiffs [2].SetActive (true);
            tapAreas [3].SetActive (true);
        }


        /*--------------ここからインベントリ実装----------------*/
        //インベントリの取得
        int[] f_img = new int[4];
        // f_img[k] is slot k's flag, flagNo[34 + k].
        for (int i = 0; i < f_img.Length; i++) {
            f_img [i] = FlagController.Instance.flagNo [i + flagStartNo];
        }
        // A stored value v in slot k picks sprite v - 4 + 4k; for example, item 7 placed in slot 1
        // stores 8, which gives sprite 8 - 4 + 4 = 8.
        if (f_img [0] > 0) {
            bgDiffs [3].GetComponent<SpriteRenderer> ().sprite = bgDiffsImg [f_img [0] - 4];
        } else if (f_img [0] == 0) {
            bgDiffs [3].GetComponent<SpriteRenderer> ().sprite = null;
        }
        if (f_img [1] > 0) {
            bgDiffs [4].GetComponent<SpriteRenderer> ().sprite = bgDiffsImg [f_img [1] - 4 + 4];
        } else if (f_img [1] == 0) {
            bgDiffs [4].GetComponent<SpriteRenderer> ().sprite = null;
        }
        if (f_img [2] > 0) {
            bgDiffs [5].GetComponent<SpriteRenderer> ().sprite = bgDiffsImg [f_img [2] - 4 + 8];
        } else if (f_img [2] == 0) {
            bgDiffs [5].GetComponent<SpriteRenderer> ().sprite = null;
        }
        // The last slot has a third case: when it is empty it shows sprite 16 while flag 16 is 0,
        // and nothing otherwise.
        if (f_img [3] > 0) {
            bgDiffs [6].GetComponent<SpriteRenderer> ().sprite = bgDiffsImg [f_img [3] - 4 + 12];
        } else if (f_img [3] == 0 && FlagController.Instance.flagNo[16] == 0) {
            bgDiffs [6].GetComponent<SpriteRenderer> ().sprite = bgDiffsImg [16];
        } else if (f_img [3] == 0) {
            bgDiffs [6].GetComponent<SpriteRenderer> ().sprite = null;
        }
    }

    //シーン終了時
    public void EndPlace() {
        placeObjects.SetActive (false);
        background.GetComponent<SpriteRenderer> ().sprite = null;
        Resources.UnloadAsset (roombg);
        // Loops over bgDiffs rather than the sprite array, since seven renderers share the 19
        // sprites.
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
    void gimmick1() {
        GameObject.Find ("GamesceneController").GetComponent<GamesceneController> ().MovePlace (16);
    }

    void gimmick2() {
        // gimmick3 and gimmick4 follow the same pattern: the flag is saved and the objects hidden
        // only when itemGet succeeds.
        if (FlagController.Instance.flagNo [31] == 0) {
            if (GameObject.Find ("ItemBoxes").GetComponent<ItemController> ().itemGet (6)) {
                FlagController.Instance.saveFlag (31, 1);
                bgDiffs [0].SetActive (false);
                tapAreas [1].SetActive (false);
            }
        }
    }

    void gimmick3() {
        if (FlagController.Instance.flagNo [32] == 0) {
            if (GameObject.Find ("ItemBoxes").GetComponent<ItemController> ().itemGet (8)) {
                FlagController.Instance.saveFlag (32, 1);
                bgDiffs [1].SetActive (false);
                tapAreas [2].SetActive (false);
            }
        }
    }

    void gimmick4() {
        if (FlagController.Instance.flagNo [33] == 0) {
            if (GameObject.Find ("ItemBoxes").GetComponent<ItemController> ().itemGet (9)) {
                FlagController.Instance.saveFlag (33, 1);
                bgDiffs [2].SetActive (false);
                tapAreas [3].SetActive (false);
            }
        }
    }
}
