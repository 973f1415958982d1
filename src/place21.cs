/*
 * Shows a single background without flags or diff images. StartPlace loads the sprite and sets
 * where the left, centre and right arrows lead, and EndPlace hides the room's objects, detaches
 * the sprite and unloads it.
 */
using UnityEngine;

public class place21 : MonoBehaviour {
    // 固有プロパティ
    public int placeNo;

    // 参照プロパティ
    public GameObject placeObjects;
    private Sprite roombg;

    public GameObject background;
    public GameObject[] tapAreas;
    public GameObject leftMovePlaceNo;    //左矢印クリック時の移り先
    public GameObject centerMovePlaceNo;  //中央矢印クリック時の移り先
    public GameObject rightMovePlaceNo;   //右矢印クリック時の移り先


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
        roombg = Resources.Load<Sprite>("roomBG/place21/place21");
        background.GetComponent<SpriteRenderer>().sprite = roombg;

        // 部屋のオブジェを描画
        placeObjects.SetActive(true);

        // 矢印の設定
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetLeftMovePlaceNo(leftMovePlaceNo);
        // MoveBtn is found by name for each call. Because GameObject.Find returns only active
        // objects, MoveBtn must be active when StartPlace runs, or the GetComponent call throws.
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetCenterMovePlaceNo(centerMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetRightMovePlaceNo(rightMovePlaceNo);
    }

    /// <summary>
    /// 部屋の終了処理
    /// </summary>
    public void EndPlace() {
        placeObjects.SetActive(false);
        background.GetComponent<SpriteRenderer>().sprite = null;
        Resources.UnloadAsset(roombg);
        Resources.UnloadUnusedAssets();
    }


    /// <summary>
    /// タップされたエリアのギミックを実行する
    /// </summary>
    /// <param name="_obj">タップされたオブジェクト</param>
    public void doGimmick(GameObject _obj) {
        // The tapped object is matched by name against tapAreas. A match at index 0 calls gimmick1
        // with 0, and no match leaves idx at -1, so nothing runs.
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
        }
    }

    private void gimmick1(int _val) {
    }
}
