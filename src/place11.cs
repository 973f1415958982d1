/*
 * Runs one place's scene view. StartPlace loads the background and three overlay sprites from
 * Resources, points the shared MoveBtn at this place's neighbours, and resets overlays and tap
 * areas to a fixed start state. EndPlace releases those sprites again. Taps arrive through
 * doGimmick, which turns the tapped object into a tapAreas index and runs one gimmick. Nothing is
 * saved to FlagController, so every StartPlace brings the view back to its start state, and the
 * toggles live only in which objects are active.
 */
using UnityEngine;

public class place11 : MonoBehaviour
{

    public int placeNo;
    public GameObject placeObjects;
    Sprite roombg;
    public GameObject background;
    public GameObject[] tapAreas;

    /// <summary>
    /// Sized 3, so StartPlace needs bgDiffs to hold at least three objects; the sprites load from
    /// place11diff0 to place11diff2.
    /// </summary>
    Sprite[] bgDiffsImg = new Sprite[3]; //Sprite 配列形式で定義
    public GameObject[] bgDiffs; //背景以外の分は SetActive で制御
    public GameObject leftMovePlaceNo, centerMovePlaceNo, rightMovePlaceNo;

    //初期準備
    public void InitialSetup() {
        placeObjects.SetActive (false);
    }

    //シーン開始時
    public void StartPlace() {
        roombg = Resources.Load<Sprite> ("roomBG/place11/place11");
        background.GetComponent<SpriteRenderer> ().sprite = roombg;
        for (int i = 0; i < bgDiffsImg.Length; i++) {
            var fileName = "roomBG/place11/place11diff" + i;
            bgDiffsImg[i] = Resources.Load<Sprite> (fileName);
            bgDiffs [i].GetComponent<SpriteRenderer> ().sprite = bgDiffsImg[i];
        }

        placeObjects.SetActive (true);

        //移動先を指定
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetLeftMovePlaceNo(leftMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetCenterMovePlaceNo(centerMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetRightMovePlaceNo(rightMovePlaceNo);

        //初期状態
        bgDiffs [0].SetActive (false);
        bgDiffs [1].SetActive (false);
        bgDiffs [2].SetActive (false);
        tapAreas [0].SetActive (true);
        tapAreas [1].SetActive (false);
        tapAreas [2].SetActive (false);
        tapAreas [3].SetActive (false);
        tapAreas [4].SetActive (true);
    }

    //シーン終了時
    public void EndPlace() {
        placeObjects.SetActive (false);
        // Renderers are cleared before their sprites are unloaded, so none keeps pointing at an
        // unloaded asset.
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
        // Stays -1 when no tap area has the tapped object's name, and -1 matches no case, so the
        // tap is ignored; if two names repeat, the last match wins.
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
        case 4:
            gimmick5();
            break;
        }
    }

    //ギミック
    void gimmick1() {//心理のギミック
        // Shows overlays 0 and 1 and swaps tap area 0 for tap areas 1 and 2; gimmick3 undoes
        // exactly these five changes.
        bgDiffs [0].SetActive (true);
        bgDiffs [1].SetActive (true);
        tapAreas [0].SetActive (false);
        tapAreas [1].SetActive (true);
        tapAreas [2].SetActive (true);
    }

    void gimmick2() {
        // Leaves overlays 0 and 1 as they were and keeps only tap area 3 active; gimmick4 then
        // returns to the state gimmick1 left.
        bgDiffs [2].SetActive (true);
        tapAreas [0].SetActive (false);
        tapAreas [1].SetActive (false);
        tapAreas [2].SetActive (false);
        tapAreas [3].SetActive (true);
        tapAreas [4].SetActive (false);
    }

    void gimmick3() {
        bgDiffs [0].SetActive (false);
        bgDiffs [1].SetActive (false);
        tapAreas [0].SetActive (true);
        tapAreas [1].SetActive (false);
        tapAreas [2].SetActive (false);
    }

    void gimmick4() {
        bgDiffs [2].SetActive (false);
        tapAreas [0].SetActive (false);
        tapAreas [1].SetActive (true);
        tapAreas [2].SetActive (true);
        tapAreas [3].SetActive (false);
        tapAreas [4].SetActive (true);
    }

    void gimmick5() {
        // Changes place through GamesceneController, to place 10, instead of changing this view.
        GameObject.Find ("GamesceneController").GetComponent<GamesceneController> ().MovePlace (10);
    }


}
