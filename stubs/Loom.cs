// Stand-in for the Loom helper: actions queued from any thread run in order on the main loop, in
// the Update of the Loom object that Initialize puts in the scene.
using System;
using System.Collections.Concurrent;
using UnityEngine;

public class Loom : MonoBehaviour
{
    private static Loom _current;
    private static ConcurrentQueue<(Action<object> action, object param)> _queue = new ConcurrentQueue<(Action<object>, object)>();

    public static void Initialize()
    {
        if (_current == null || !_current.gameObject.activeInHierarchy)
        {
            _queue.Clear();
            _current = new GameObject("Loom").AddComponent<Loom>();
        }
    }

    public static void QueueOnMainThread(Action<object> action, object param)
    {
        _queue.Enqueue((action, param));
    }

    void Update()
    {
        while (_queue.TryDequeue(out var item))
        {
            try
            {
                item.action(item.param);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
