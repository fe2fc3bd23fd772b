/*
 * A persistent loader that shows a preloader screen while a scene loads asynchronously at low
 * background priority. A LoadLevel message carrying a scene name starts the load, and the screen
 * hides when loading finishes.
 */
using UnityEngine;
using System.Collections;

public class Preloader : MonoBehaviour {
	
	
	public GameObject preloaderScreen;
	
	void Awake()
	{
		// Keeps this object alive across scene loads, so the coroutine survives the load it
		// starts.
		DontDestroyOnLoad(this);
	}
	
	// Use this for initialization
	void Start () {
		Application.backgroundLoadingPriority = ThreadPriority.Low;
		Messenger.MarkAsPermanent("LoadLevel");
		Messenger.AddListener<string>("LoadLevel", StartLoading);
	}
	
	void StartLoading(string levelName)
	{
		preloaderScreen.SetActive(true);
		StartCoroutine(LoadLevel(levelName));
	}
	
	IEnumerator LoadLevel(string levelName)
	{
		AsyncOperation async =  Application.LoadLevelAsync(levelName);
		while (!async.isDone)
		{
            // Yielding the AsyncOperation resumes the coroutine once loading finishes.
            yield return async;
        }
		
		preloaderScreen.SetActive(false);
	}
	
}
