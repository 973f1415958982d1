/*
 * Runs one room view whose single overlay shows a box in one of four states, each with a locked
 * and an unlocked look. StartPlace loads the background plus eight overlay sprites and picks the
 * center move target from saved flag 55. It then chooses the overlay from this place's flag and
 * the box state in flag 30. EndPlace clears and unloads every sprite. Taps cycle the box state,
 * and selecting item 1 while locked unlocks the place instead.
 */
using UnityEngine;

public class place8 : MonoBehaviour
{
    // common obj
    public int placeNo;
    public GameObject placeObjects;
    private Sprite roombg;
    public GameObject background;

    // particular obj
    public GameObject[] tapAreas;
    public GameObject[] bgDiffs;

    public GameObject leftMovePlaceNo,centerMovePlaceNo,rightMovePlaceNo, centerMovePlaceNo2;
    private int placeFlagNo;
    private int boxFlagNo;

    /// <summary>
    /// Indices 0-3 are the four box states while locked, and 4-7 the same states once unlocked. For
    /// example, unlocked with box state 2 shows index 6.
    /// </summary>
    private Sprite[] bgDiffsImg = new Sprite[8];

    public void InitialSetup()
    {
        placeObjects.SetActive(false);
    }

    public void StartPlace()
    {
        // set background
        roombg = Resources.Load<Sprite>("roomBG/place8/place8");
        background.GetComponent<SpriteRenderer>().sprite = roombg;

        for(int i =0; i < bgDiffsImg.Length; i++)
        {
            string fname = "roomBG/place8/place8diff" + i;
            bgDiffsImg[i] = Resources.Load<Sprite>(fname);
        }

        placeObjects.SetActive(true);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetLeftMovePlaceNo(leftMovePlaceNo);


        // Flag 55 chooses between two center destinations: 0 uses centerMovePlaceNo2 and 1 uses
        // centerMovePlaceNo. Any other value sets no center target here.
        if (FlagController.Instance.flagNo[55] == 0)
        {
            GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetCenterMovePlaceNo(centerMovePlaceNo2);
        }
        else if (FlagController.Instance.flagNo[55] == 1)
        {
            GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetCenterMovePlaceNo(centerMovePlaceNo);
        }

        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetRightMovePlaceNo(rightMovePlaceNo);

        placeFlagNo = FlagController.Instance.flagNo[placeNo];

        // The box state from flag 30 must stay in 0-3 for both index ranges to hold. gimmick1
        // keeps it there by wrapping 3 back to 0.
        boxFlagNo = FlagController.Instance.flagNo[30];

        if(placeFlagNo == 0){
            bgDiffs[0].GetComponent<SpriteRenderer>().sprite = bgDiffsImg[boxFlagNo];
        }else if(placeFlagNo > 0){
            bgDiffs[0].GetComponent<SpriteRenderer>().sprite = bgDiffsImg[boxFlagNo + 4];
        }

        tapAreas[0].SetActive(true);
        bgDiffs[0].SetActive(true);
    }

    public void EndPlace()
    {
        placeObjects.SetActive(false);
        background.GetComponent<SpriteRenderer>().sprite = null;
        Resources.UnloadAsset(roombg);

        // Every overlay renderer is detached before the eight sprites are unloaded.
        for(int i=0; i<bgDiffs.Length; i++){
            bgDiffs[i].GetComponent<SpriteRenderer>().sprite = null;
        }

        for(int i=0; i<bgDiffsImg.Length; i++){
            Resources.UnloadAsset(bgDiffsImg[i]);
        }

        Resources.UnloadUnusedAssets();
    }

    public void doGimmick(GameObject _obj){
        int gimmickNo = -1;
        for(int i=0; i<tapAreas.Length; i++){
            if(tapAreas[i].name == _obj.name){
                gimmickNo = i;
            }
        }

        switch(gimmickNo){
            case(0):
            gimmick1();
            break;
        }
    }
    /// <summary>
    /// There are three cases. Locked with item 1 selected consumes the item and unlocks, keeping
    /// the box state. Locked with any other item advances the box silently. Unlocked advances the
    /// box with a sound. Each advance is saved to flag 30 at once, so state 3 becomes 0.
    /// </summary>
    private void gimmick1(){
        if(placeFlagNo == 0 && GameObject.Find("ItemBoxes").GetComponent<ItemController>().selectedItemNo == 1)
        {
            SoundController.Instance.PlaySE("key-in1");
            GameObject.Find("ItemBoxes").GetComponent<ItemController>().itemUse(1);
            placeFlagNo = 1;
            FlagController.Instance.saveFlag(placeNo,placeFlagNo);

            bgDiffs[0].GetComponent<SpriteRenderer>().sprite = bgDiffsImg[boxFlagNo+4];
        }else if(placeFlagNo == 0 && GameObject.Find("ItemBoxes").GetComponent<ItemController>().selectedItemNo != 1){
            if(boxFlagNo == 3){
                boxFlagNo = 0;
            }else{
                boxFlagNo = boxFlagNo + 1;
            }
            FlagController.Instance.saveFlag(30,boxFlagNo);
            bgDiffs[0].GetComponent<SpriteRenderer>().sprite = bgDiffsImg[boxFlagNo];
        }else if(placeFlagNo > 0){
            if(boxFlagNo == 3){
                boxFlagNo = 0;
            }else{
                boxFlagNo = boxFlagNo + 1;
            }
            FlagController.Instance.saveFlag(30,boxFlagNo);

            SoundController.Instance.PlaySE("futon-dive1");
            bgDiffs[0].GetComponent<SpriteRenderer>().sprite = bgDiffsImg[boxFlagNo+4];
        }
    }
}
