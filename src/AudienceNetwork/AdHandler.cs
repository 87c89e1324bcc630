/*
 * Lets code on other threads queue actions that run on Unity's main thread during Update. The
 * queue is static, so every AdHandler shares it, and it is locked on both enqueue and drain.
 * Whichever handler updates first runs all pending actions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AudienceNetwork
{
    public class AdHandler : MonoBehaviour
    {
        private static readonly Queue<System.Action> executeOnMainThreadQueue = new Queue<System.Action>();

        public void executeOnMainThread(System.Action action)
        {
            lock (executeOnMainThreadQueue)
                executeOnMainThreadQueue.Enqueue(action);
        }

        void Update()
        {
            lock (executeOnMainThreadQueue)
                while (executeOnMainThreadQueue.Count > 0)
                {
                    executeOnMainThreadQueue.Dequeue().Invoke();
                }
        }
        public void removeFromParent()
        {
            Destroy(this);
        }
    }
}
