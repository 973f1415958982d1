/*
 * Requests the banner from the persistent Admob object, then immediately loads the title scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InitController : MonoBehaviour
{

private void Awake(){

	GameObject.Find("Admob").GetComponent<AdmobController>().RequestBanner();
}

//イニット終了後、初期シーンに遷移して終了//
void Start ()
{
	SceneManager.LoadScene("title");
}
}
