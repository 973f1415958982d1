/*
 * Runs a room view with only a background and move targets, and no flags or overlays. Each of its
 * four tap areas sends the player straight to another place through GamesceneController.MovePlace,
 * with targets 10, 11, 12 and 21 by tap-area index.
 */
using UnityEngine;

public class place9 : MonoBehaviour
{
    // common obj
    public int placeNo;
    public GameObject placeObjects;
    private Sprite roombg;
    public GameObject background;

    // particular obj
    public GameObject[] tapAreas;
    public GameObject leftMovePlaceNo,centerMovePlaceNo,rightMovePlaceNo;

    public void InitialSetup()
    {
        placeObjects.SetActive(false);
    }

    public void StartPlace()
    {
        // set background
        roombg = Resources.Load<Sprite>("roomBG/place9/place9");
        background.GetComponent<SpriteRenderer>().sprite = roombg;

        placeObjects.SetActive(true);

        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetLeftMovePlaceNo(leftMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetCenterMovePlaceNo(centerMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetRightMovePlaceNo(rightMovePlaceNo);
    }

    /// <summary>
    /// Only the background sprite is loaded for this place, so it is the only one detached and
    /// unloaded.
    /// </summary>
    public void EndPlace()
    {
        placeObjects.SetActive(false);
        background.GetComponent<SpriteRenderer>().sprite = null;
        Resources.UnloadAsset(roombg);
        Resources.UnloadUnusedAssets();
    }

    public void doGimmick(GameObject _obj){
        int gimmickNo = -1;
        // Tap areas are matched by GameObject name, not reference. The last match wins, and an
        // unknown name leaves -1, so nothing happens.
        for(int i=0; i<tapAreas.Length; i++){
            if(tapAreas[i].name == _obj.name){
                gimmickNo = i;
            }
        }

        // The order of tapAreas decides the destination: index 0 goes to place 10, 1 to 11, 2 to
        // 12 and 3 to 21.
        switch(gimmickNo){
            case(0):
            gimmick1();
            break;
            case(1):
            gimmick2();
            break;
            case(2):
            gimmick3();
            break;
            case(3):
            gimmick4();
            break;
        }
    }
    private void gimmick1(){
        GameObject.Find("GamesceneController").GetComponent<GamesceneController>().MovePlace(10);//next place
    }
    private void gimmick2(){
        GameObject.Find("GamesceneController").GetComponent<GamesceneController>().MovePlace(11);//next place
    }
    private void gimmick3(){
        GameObject.Find("GamesceneController").GetComponent<GamesceneController>().MovePlace(12);//next place
    }
    private void gimmick4(){
        GameObject.Find("GamesceneController").GetComponent<GamesceneController>().MovePlace(21);//next place
    }
}
