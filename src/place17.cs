/*
 * Runs a room with seven turnable knobs, one item to pick up and a way out. StartPlace loads the
 * background and 57 diff sprites, points the shared move buttons at this room's neighbours, and
 * draws each knob from its saved state. EndPlace detaches and unloads those sprites. doGimmick
 * finds the tapped object's index by name: indices 0–6 turn a knob, 7 collects item 10, and 8
 * moves to place 27. Whether the item has been taken is kept in the flag at placeNo and cached in
 * placeFlagNo from StartPlace onward.
 */
using UnityEngine;

public class place17 : MonoBehaviour {
    // 固有プロパティ
    public int placeNo;

    // 参照プロパティ
    public GameObject placeObjects;
    private Sprite roombg;

    public GameObject background;
    public GameObject[] tapAreas;
    public GameObject[] bgDiffs;
    public GameObject leftMovePlaceNo;    //左矢印クリック時の移り先
    public GameObject centerMovePlaceNo;  //中央矢印クリック時の移り先
    public GameObject rightMovePlaceNo;   //右矢印クリック時の移り先
    /// <summary>
    /// There are seven knobs with eight states each, plus slot 56 for the item picture; knob k in
    /// state s uses slot s + 8*k.
    /// </summary>
    private Sprite[] bgDiffsImg = new Sprite[8 * 7 + 1];
    private int placeFlagNo;

    /// <summary>
    /// Flags 39 to 45 hold the seven knob states, one flag per knob, each from 0 to 7.
    /// </summary>
    private static int flagStartNo = 39;

    /// <summary>
    /// 部屋の初期設定
    /// </summary>
    public void InitialSetup() {
        placeObjects.SetActive(false);
    }

    /// <summary>
    /// 部屋の描画初期設定
    /// </summary>
    public void StartPlace() {
        // 部屋背景画像の貼り付け
        roombg = Resources.Load<Sprite>("roomBG/place17/place17");
        background.GetComponent<SpriteRenderer>().sprite = roombg;

        // A slot whose sprite Resources.Load cannot find stays null, and its renderer then shows
        // nothing.
        for (int ii = 0; ii < bgDiffsImg.Length; ii++) {
            string imgName = "roomBG/place17/place17diff" + ii;
            bgDiffsImg[ii] = Resources.Load<Sprite>(imgName);
        }

        // 部屋のオブジェを描画
        placeObjects.SetActive(true);

        // 矢印の設定
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetLeftMovePlaceNo(leftMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetCenterMovePlaceNo(centerMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetRightMovePlaceNo(rightMovePlaceNo);

        // A value of 0 means the item at bgDiffs[7] is still there; any other value keeps it
        // hidden.
        placeFlagNo = FlagController.Instance.flagNo[placeNo];

        for (int ii = 0; ii < bgDiffs.Length; ii++) {
            bgDiffs[ii].SetActive(true);
        }

        for (int ii = 0; ii < tapAreas.Length; ii++) {
            tapAreas[ii].SetActive(true);
        }

        // 8個目の画像は初期状態では非表示にしておく
        bgDiffs[7].GetComponent<SpriteRenderer>().sprite = null;
        // Slot 7 has to be switched off again because the two loops above just turned every diff
        // and tap area on; it comes back below only when placeFlagNo is 0.
        bgDiffs[7].SetActive(false);
        tapAreas[7].SetActive(false);

        // 差分フラグの情報寄せ
        int[] diffNos = new int[7];
        // Gather the seven knob flags so each can be used as an offset into its own block of eight
        // sprites.
        for (int ii = 0; ii < diffNos.Length; ii++) {
            diffNos[ii] = FlagController.Instance.flagNo[ii + flagStartNo];
        }

        // 画面差分を適用
        bgDiffs[0].GetComponent<SpriteRenderer>().sprite = bgDiffsImg[diffNos[0]];
        bgDiffs[1].GetComponent<SpriteRenderer>().sprite = bgDiffsImg[diffNos[1] + 8 * 1];
        bgDiffs[2].GetComponent<SpriteRenderer>().sprite = bgDiffsImg[diffNos[2] + 8 * 2];
        // For example, knob 3 saved at state 5 shows slot 5 + 24 = 29.
        bgDiffs[3].GetComponent<SpriteRenderer>().sprite = bgDiffsImg[diffNos[3] + 8 * 3];
        bgDiffs[4].GetComponent<SpriteRenderer>().sprite = bgDiffsImg[diffNos[4] + 8 * 4];
        bgDiffs[5].GetComponent<SpriteRenderer>().sprite = bgDiffsImg[diffNos[5] + 8 * 5];
        bgDiffs[6].GetComponent<SpriteRenderer>().sprite = bgDiffsImg[diffNos[6] + 8 * 6];

        if (placeFlagNo == 0) {
            bgDiffs[7].GetComponent<SpriteRenderer>().sprite = bgDiffsImg[8 * 7];
            bgDiffs[7].SetActive(true);
            tapAreas[7].SetActive(true);
        }
    }


    /// <summary>
    /// 部屋の終了処理
    /// </summary>
    public void EndPlace() {
        // Renderers drop their sprites before the assets are unloaded, and UnloadUnusedAssets then
        // frees anything else that is no longer referenced. StartPlace has to run again before the
        // next tap because it refills bgDiffsImg.
        placeObjects.SetActive(false);
        background.GetComponent<SpriteRenderer>().sprite = null;
        Resources.UnloadAsset(roombg);
        for (int ii = 0; ii < bgDiffs.Length; ii++) {
            bgDiffs[ii].GetComponent<SpriteRenderer>().sprite = null;
        }

        for (int ii = 0; ii < bgDiffsImg.Length; ii++) {
            Resources.UnloadAsset(bgDiffsImg[ii]);
        }

        Resources.UnloadUnusedAssets();
    }


    /// <summary>
    /// タップされたエリアのギミックを実行する
    /// </summary>
    /// <param name="_obj">タップされたオブジェクト</param>
    public void doGimmick(GameObject _obj) {
        // idx stays -1 when no tap area has the tapped object's name, and the switch then does
        // nothing. If several names match, the last index wins.
        int idx = -1;
        for (int ii = 0; ii < tapAreas.Length; ii++) {
            if (tapAreas[ii].name == _obj.name) {
                idx = ii;
            }
        }

        switch (idx) {
            case 0:
                gimmick1(0);
                break;
            case 1:
                gimmick1(1);
                break;
            case 2:
                gimmick1(2);
                break;
            case 3:
                gimmick1(3);
                break;
            case 4:
                gimmick1(4);
                break;
            case 5:
                gimmick1(5);
                break;
            case 6:
                gimmick1(6);
                break;
            case 7:
                gimmick2();
                break;
            case 8:
                gimmick3();
                break;
        }
    }

    /// <summary>
    /// ドアノブを回す：ギミック1
    /// </summary>
    /// <param name="_val">ドアノブの番号</param>
    private void gimmick1(int _val) {
        SoundController.Instance.PlaySE("doorknob1");

        // Advance the knob one state and wrap 7 back to 0, so eight taps return it to where it
        // started. For example, knob 2 at 7 becomes 0 and shows slot 16. The flag is saved before
        // the sprite changes.
        int flagNum = FlagController.Instance.flagNo[flagStartNo + _val];

        if (flagNum == 7) {
            flagNum = 0;
        } else {
            flagNum++;
        }

        FlagController.Instance.saveFlag(flagStartNo + _val, flagNum);
        bgDiffs[_val].GetComponent<SpriteRenderer>().sprite = bgDiffsImg[flagNum + 8 * _val];
    }

    /// <summary>
    /// アイテムを入手する
    /// </summary>
    private void gimmick2() {
        // Acts only while the item is still there. If itemGet(10) returns false, nothing is saved
        // and the item stays visible for another try.
        if(placeFlagNo == 0) {
            if (GameObject.Find("ItemBoxes").GetComponent<ItemController>().itemGet(10)) {
                placeFlagNo = 1;
                FlagController.Instance.saveFlag(placeNo, placeFlagNo);
                bgDiffs[7].SetActive(false);
                tapAreas[7].SetActive(false);
            }
        }

    }

    private void gimmick3() {
        // Tap area 8 leaves this room for place 27 through the scene controller.
        GameObject.Find("GamesceneController").GetComponent<GamesceneController>().MovePlace(27);
    }

}
