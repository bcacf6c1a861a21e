/*
 * Hides its own game object three seconds after it starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InformationPanel : MonoBehaviour
{
    public void Start()
    {
        Invoke("Hide", 3);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
