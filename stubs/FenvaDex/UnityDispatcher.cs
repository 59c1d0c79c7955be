// Stands in for the publisher SDK's UnityDispatcher: runs posted actions on the main thread in
// the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FenvaDex.Union
{
    public class UnityDispatcher : MonoBehaviour
    {
        private static UnityDispatcher instance;

        private readonly Queue<Action> tasks = new Queue<Action>();

        public static void PostTask(Action task)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("UnityDispatcher");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<UnityDispatcher>();
            }
            instance.tasks.Enqueue(task);
        }

        void Update()
        {
            // Only the tasks already queued run now; tasks they post wait for the next frame.
            int count = tasks.Count;
            for (int i = 0; i < count; i++)
            {
                tasks.Dequeue()();
            }
        }
    }
}
