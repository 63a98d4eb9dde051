/*
 * Loads the scene named Menu when BackHome is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Help : MonoBehaviour {

	void Start () {
	
	}
	
	public void BackHome()
	{
		SceneManager.LoadScene("Menu");
	}
}
