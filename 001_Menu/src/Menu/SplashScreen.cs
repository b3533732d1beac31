/*
 * Starts loading the "Loader" scene additively but holds back its activation. Once the load has
 * reached 0.9 and the animation has called AnimationDone, the scene is allowed to activate. After
 * the load is done, the "Logo_Misalia" scene is unloaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Menu
{
	public class SplashScreen : MonoBehaviour
	{
		private AsyncOperation _LoadingLoaderOperation;
		private bool m_AnimationDone;

		public void AnimationDone()
		{
			m_AnimationDone = true;
		}

		void Start()
		{
			_LoadingLoaderOperation = SceneManager.LoadSceneAsync("Loader",LoadSceneMode.Additive);
			_LoadingLoaderOperation.allowSceneActivation = false;
		}

		// Update is called once per frame
		void Update()
		{

			if ((_LoadingLoaderOperation != null))
			{
				// While allowSceneActivation is false, Unity stops progress at 0.9, so this is the
				// point where the load is ready.
				if (!_LoadingLoaderOperation.allowSceneActivation 
				    && _LoadingLoaderOperation.progress >= 0.9f
				    && m_AnimationDone)
				{
					_LoadingLoaderOperation.allowSceneActivation = true; // Scene switch immediate as soon as animation ended
				}
				else if (_LoadingLoaderOperation.isDone
                         && m_AnimationDone)
				{
					SceneManager.UnloadScene("Logo_Misalia");
				}
			}
		}
	}
}
