using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The loading scene's script: every scene change sets StaticVariables.sSceneToBeLoaded and loads
/// this scene, which goes on to that one.
/// </summary>
public class LoadingPageHandler : MonoBehaviour
{
	void Start()
	{
		SceneManager.LoadScene(StaticVariables.sSceneToBeLoaded);
	}
}
