/*
 * Handles the back button by loading the Main scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TopBar : MonoBehaviour
{
	public void BackButton()
	{
		SceneManager.LoadScene("Main");
	}
}
