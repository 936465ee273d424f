/*
 * Loads the scene at the given build index, replacing the current one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LogoController : MonoBehaviour {

	public void ChangeScene(int theValue)
    {
        SceneManager.LoadScene(theValue);
    }
	
}
