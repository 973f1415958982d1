/*
 * Sizes the main orthographic camera so the view is 640 units wide, or 960 units tall when that
 * gives a wider view; for example, 1080x1920 gives an orthographic size of about 569.
 */
using UnityEngine;

public class DisplayController : MonoBehaviour
{
//常に表示サイズを2:3に調整して型抜きする処理//

	public static void AdjustCamera(){

		Vector2 screenSize;
		screenSize = new Vector2(Screen.width, Screen.height);

		float heightRate;
		//カメラサイズを960にしたらpx->unit変換係数を求めてしまう//
		heightRate = screenSize.y / screenSize.x * 640; //y/xは表示サイズYによらず一定(4:3や3:4や5:3)

		if(heightRate < 960){heightRate = 960;}; //3:413対応のためheightRateの最小値を決める//

		Camera.main.orthographicSize = heightRate / 2f;
        Camera.main.transform.position = new Vector3(0, 0, -10);

	}
}
