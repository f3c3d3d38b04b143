// Working replacement for the outside dispatcher script: work queued from any thread starts as a coroutine on
// the main thread in the dispatcher's next Update.
using System.Collections;
using UnityEngine;

public class UnityMainThreadDispatcher : MonoBehaviour
{
	static UnityMainThreadDispatcher instance;
	readonly Queue<IEnumerator> queue = new();

	public static UnityMainThreadDispatcher Instance() => instance;

	void Awake() => instance = this;

	public void Enqueue(IEnumerator action)
	{
		lock (queue)
			queue.Enqueue(action);
	}

	void Update()
	{
		while (true)
		{
			IEnumerator action;
			lock (queue)
				if (!queue.TryDequeue(out action))
					return;
			StartCoroutine(action);
		}
	}
}
