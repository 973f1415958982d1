/*
 * Shows this dialog with its clear text, and on closing it erases every saved PlayerPrefs entry
 * and loads the title scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DialogShowText : MonoBehaviour {

	public GameObject clearText;

	private int textMode;

	public void Open(int _val)
	{
		textMode = _val;
		gameObject.SetActive(true);
		clearText.SetActive (true);
	}

	public void Close()
	{
		gameObject.SetActive (false);

        PlayerPrefs.DeleteAll();

        SceneManager.LoadScene ("title");
	}
}
