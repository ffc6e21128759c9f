using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The game's scenes, named by NavigationManager.
/// </summary>
public enum GameScene { SHOP, MAINMENU, CHECKOUT }

/// <summary>
/// Moves between the game's scenes, kept across them.
/// </summary>
public class NavigationManager : MonoBehaviour {

	public static NavigationManager instance;

	void Awake () {
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void ReplaceScene(GameScene scene)
	{
		SceneManager.LoadScene (scene.ToString ());
	}
}
