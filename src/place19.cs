/*
 * Runs a room with two TVs and a cassette player that make up a three-stage channel puzzle.
 * StartPlace loads 18 diff sprites. It draws each TV from its channel flag (47 and 48), the
 * progress picture from the stage stored in the flag at placeNo, and the cassette from flag 49.
 * Tapping a TV cycles its channel. Tapping the player first inserts cassette item 11; after that
 * it checks both channels against the pair tvAns holds for the current stage. Clearing all three
 * stages resets the hint status and switches the puzzle's taps off.
 */
using UnityEngine;

public class place19 : MonoBehaviour {
    // 固有プロパティ
    public int placeNo;
    /// <summary>
    /// Holds two expected channels per stage: stage s wants TV 0 on tvAns[2s] and TV 1 on
    /// tvAns[2s+1].
    /// </summary>
    private static int[] tvAns = { 1, 0, 1, 2, 3, 2 };

    // 参照プロパティ
    public GameObject placeObjects;
    private Sprite roombg;

    public GameObject background;
    public GameObject[] tapAreas;
    public GameObject[] bgDiffs;
    public GameObject leftMovePlaceNo;    //左矢印クリック時の移り先
    public GameObject centerMovePlaceNo;  //中央矢印クリック時の移り先
    public GameObject rightMovePlaceNo;   //右矢印クリック時の移り先
    public HintDlgController hintDlgController;
    /// <summary>
    /// Slots 0–6 are TV 0's channels, 7–13 are TV 1's, 14–16 are the progress pictures for stages
    /// 1–3, and 17 is the inserted cassette.
    /// </summary>
    private Sprite[] bgDiffsImg = new Sprite[7 * 2 + 4];
    private int placeFlagNo;

    /// <summary>
    /// Flags 47 and 48 hold the two channel numbers, each from 0 to 6; flag 49 records whether the
    /// cassette is in.
    /// </summary>
    private static int flagStartNo = 47;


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
        roombg = Resources.Load<Sprite>("roomBG/place19/place19");
        background.GetComponent<SpriteRenderer>().sprite = roombg;

        for (int ii = 0; ii < bgDiffsImg.Length; ii++) {
            string imgName = "roomBG/place19/place19diff" + ii;
            bgDiffsImg[ii] = Resources.Load<Sprite>(imgName);
        }

        // 部屋のオブジェを描画
        placeObjects.SetActive(true);

        // 矢印の設定
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetLeftMovePlaceNo(leftMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetCenterMovePlaceNo(centerMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetRightMovePlaceNo(rightMovePlaceNo);

        placeFlagNo = FlagController.Instance.flagNo[placeNo];

        // 差分フラグの情報寄せ
        int[] diffNos = new int[2];
        // Copy both channel flags so each TV can be drawn with its own offset of 0 or 7.
        for (int ii = 0; ii < diffNos.Length; ii++) {
            diffNos[ii] = FlagController.Instance.flagNo[ii + flagStartNo];
        }

        bgDiffs[0].GetComponent<SpriteRenderer>().sprite = bgDiffsImg[diffNos[0]];
        bgDiffs[1].GetComponent<SpriteRenderer>().sprite = bgDiffsImg[diffNos[1] + 7];

        if(placeFlagNo == 0) {
            bgDiffs[2].GetComponent<SpriteRenderer>().sprite = null;
        } else {
            // Stage 1 shows slot 14 and stage 3 shows slot 16.
            bgDiffs[2].GetComponent<SpriteRenderer>().sprite = bgDiffsImg[14 + placeFlagNo - 1];
        }

        if (FlagController.Instance.flagNo[49] > 0) {
            bgDiffs[3].GetComponent<SpriteRenderer>().sprite = bgDiffsImg[17];
        }


        // Sprites are all assigned before visibility is set; the puzzle taps come back only while
        // fewer than three stages are cleared.
        tapAreas[0].SetActive(false);
        tapAreas[1].SetActive(false);
        tapAreas[2].SetActive(false);

        bgDiffs[0].SetActive(true);
        bgDiffs[1].SetActive(true);
        bgDiffs[2].SetActive(false);
        bgDiffs[3].SetActive(false);

        if(placeFlagNo > 0) {
            bgDiffs[2].SetActive(true);
        }

        if(placeFlagNo < 3) {
            tapAreas[0].SetActive(true);
            tapAreas[1].SetActive(true);
            tapAreas[2].SetActive(true);
        }

        if(FlagController.Instance.flagNo[49] > 0) {
            bgDiffs[3].SetActive(true);
        }
    }

    /// <summary>
    /// 部屋の終了処理
    /// </summary>
    public void EndPlace() {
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
                gimmick2();
                break;
        }
    }

    /// <summary>
    /// TVの番組を変える
    /// </summary>
    /// <param name="_val">TVの番号</param>
    private void gimmick1(int _val) {
        SoundController.Instance.PlaySE("switch1");

        // Channels wrap from 6 back to 0, seven in all. For example, TV 1 moved to channel 3 shows
        // slot 3 + 7 = 10.
        int flagNum = FlagController.Instance.flagNo[flagStartNo + _val];

        if (flagNum == 6) {
            flagNum = 0;
        } else {
            flagNum++;
        }

        bgDiffs[_val].GetComponent<SpriteRenderer>().sprite = bgDiffsImg[flagNum + 7 * _val];
        FlagController.Instance.saveFlag(flagStartNo + _val, flagNum);
    }

    /// <summary>
    /// カセットを入れる or テレビを再生する
    /// </summary>
    private void gimmick2() {
        if (FlagController.Instance.flagNo[49] == 0) {  // カセットを入れていない場合
            if (GameObject.Find("ItemBoxes").GetComponent<ItemController>().selectedItemNo == 11) {  // ビデオカセットを持っている場合
                SoundController.Instance.PlaySE("key-in1");

                GameObject.Find("ItemBoxes").GetComponent<ItemController>().itemUse(11);
                FlagController.Instance.saveFlag(49, 1);
                bgDiffs[3].GetComponent<SpriteRenderer>().sprite = bgDiffsImg[17];
                bgDiffs[3].SetActive(true);
            }
        }
        else if(FlagController.Instance.flagNo[49] > 0) {   // カセットを入れている場合
            // The current stage picks which tvAns pair gets checked.
            checkAns(placeFlagNo);
        }
    }

    /// <summary>
    /// カセットナンバーとTVナンバーの正誤判定
    /// </summary>
    /// <param name="_val">何個目の番組か</param>
    private void checkAns(int _val) {
        SoundController.Instance.PlaySE("shoulder-touch1");

        // Both TVs must match. At stage 1, TV 0 must be on channel 1 (tvAns[2]) and TV 1 on
        // channel 2 (tvAns[3]); one match alone counts for nothing.
        int correctCount = 0;
        for(int ii = 0; ii < 2; ii++) {
            if(FlagController.Instance.flagNo[flagStartNo + ii] == tvAns[ii + _val * 2]) {
                correctCount++;
            }
        }

        // A wrong answer only plays the touch sound. A right one advances the stage, saves it and
        // shows the next progress picture.
        if(correctCount == 2) {
            placeFlagNo++;
            FlagController.Instance.saveFlag(placeNo, placeFlagNo);
            SoundController.Instance.PlaySE("correct2");
            if (placeFlagNo == 1) {
                bgDiffs[2].GetComponent<SpriteRenderer>().sprite = bgDiffsImg[14];
                bgDiffs[2].SetActive(true);
            } else if(placeFlagNo == 2) {
                bgDiffs[2].GetComponent<SpriteRenderer>().sprite = bgDiffsImg[15];
            } else if(placeFlagNo == 3) {
                hintDlgController.initHintstatus();
                bgDiffs[2].GetComponent<SpriteRenderer>().sprite = bgDiffsImg[16];
            }

            // At stage 3 the TVs and player stop reacting, matching what StartPlace does for a
            // stage of 3 or more.
            if (placeFlagNo == 3) {
                tapAreas[0].SetActive(false);
                tapAreas[1].SetActive(false);
                tapAreas[2].SetActive(false);
            }
        }
    }
}
