/*
 * Generic base that keeps a queue of values of type T. OnRewind reverses the queue's order and
 * stores the rewinding flag, so a queue filled oldest-first is read newest-first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace _Calnoto
{
    public abstract class RewindEntity<T> : MonoBehaviour
    {
        /// <summary>
        /// Serialized, so the flag can also be set in the Inspector.
        /// </summary>
        [SerializeField] protected bool IsRewinding;
        protected Queue<T> Queue { get; set; }

        protected virtual void Start() => Queue = new Queue<T>();

        protected void OnRewind(bool value)
        {
            ReverseQueue();
            IsRewinding = value;
        }

        protected virtual void ReverseQueue() => Queue = new Queue<T>(Queue.Reverse());
    }
}
