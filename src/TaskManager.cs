using System.Collections;
using UnityEngine;

/// <summary>
/// Runs the coroutines of Task objects on one hidden object, so they can be started, paused,
/// unpaused and stopped from anywhere.
/// </summary>
public class TaskManager : MonoBehaviour
{
	public class TaskState
	{
		public delegate void FinishedHandler(bool manual);

		public event FinishedHandler Finished;

		private IEnumerator coroutine;
		private bool running;
		private bool paused;
		private bool stopped;

		public bool Running
		{
			get { return running; }
		}

		public bool Paused
		{
			get { return paused; }
		}

		public TaskState(IEnumerator c)
		{
			coroutine = c;
		}

		public void Pause()
		{
			paused = true;
		}

		public void Unpause()
		{
			paused = false;
		}

		public void Start()
		{
			running = true;
			singleton.StartCoroutine(CallWrapper());
		}

		public void Stop()
		{
			stopped = true;
			running = false;
		}

		private IEnumerator CallWrapper()
		{
			// Skips a frame before the first step, so the caller can still subscribe to Finished
			// or pause after Start.
			yield return null;
			IEnumerator e = coroutine;
			while (running)
			{
				if (paused)
				{
					yield return null;
				}
				else if (e != null && e.MoveNext())
				{
					yield return e.Current;
				}
				else
				{
					running = false;
				}
			}
			// Copied to a local so an unsubscribe between the check and the call cannot null it.
			FinishedHandler handler = Finished;
			if (handler != null)
			{
				// True only after Stop; a coroutine that ends by itself reports false.
				handler(stopped);
			}
		}
	}

	private static TaskManager singleton;

	public static TaskState CreateTask(IEnumerator coroutine)
	{
		if (singleton == null)
		{
			GameObject go = new GameObject("TaskManager");
			DontDestroyOnLoad(go);
			singleton = go.AddComponent<TaskManager>();
		}
		return new TaskState(coroutine);
	}
}
