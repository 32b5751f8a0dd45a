// Stand-in for the Unity engine (UnityEngine.MonoBehaviour, coroutines and yield instructions): not Unity's code.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool live;
        internal bool started;
        internal bool startQueued;

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine);

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.Find(GetType(), methodName, 1) ?? Messages.Find(GetType(), methodName, 0);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            try
            {
                return StartCoroutine(m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null) as IEnumerator);
            }
            catch (Exception e)
            {
                Debug.Exception(e);
                return null;
            }
        }

        public void StopCoroutine(Coroutine routine)
        {
            routine?.Stop();
        }

        public void StopAllCoroutines() => World.StopCoroutines(this);

        public void Invoke(string methodName, float time)
        {
            World.Invokes.Add(new World.Invocation { target = this, name = methodName, due = Time.s_time + time });
        }

        public bool IsInvoking(string methodName) => World.Invokes.Exists(i => i.target == this && i.name == methodName);

        public void CancelInvoke(string methodName) => World.Invokes.RemoveAll(i => i.target == this && i.name == methodName);

        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal AsyncOperation()
        {
        }

        public bool allowSceneActivation { get; set; } = true;
        public float progress { get; internal set; }
        /// <summary>
        /// isDone is internal here, while Unity's AsyncOperation.isDone is public.
        /// </summary>
        internal bool isDone { get; set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal bool done;
        private IEnumerator m_routine;
        private object m_wait;
        private int m_yieldFrame;
        private double m_due;
        private Coroutine m_waiter;

        private Coroutine()
        {
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null || Object.IsNull(owner))
            {
                return null;
            }
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, m_routine = routine };
            World.Coroutines.Add(co);
            co.Advance();
            return co;
        }

        internal bool Ready => m_wait switch
        {
            Coroutine c => c.done,
            AsyncOperation op => op.isDone,
            WaitForSeconds _ => Time.frameCount > m_yieldFrame && Time.s_time >= m_due - 1e-6,
            _ => Time.frameCount > m_yieldFrame
        };

        internal void Advance()
        {
            if (done)
            {
                return;
            }
            try
            {
                if (!m_routine.MoveNext())
                {
                    Finish();
                    return;
                }
                m_wait = m_routine.Current;
            }
            catch (Exception e)
            {
                Debug.Exception(e);
                Finish();
                return;
            }
            m_yieldFrame = Time.frameCount;
            if (m_wait is WaitForSeconds w)
            {
                m_due = Time.s_time + w.seconds;
            }
            else if (m_wait is IEnumerator nested)
            {
                m_wait = Start(owner, nested);
            }
            if (m_wait is Coroutine c && !c.done)
            {
                c.m_waiter = this;
            }
        }

        internal void Stop()
        {
            done = true;
            World.Coroutines.Remove(this);
        }

        private void Finish()
        {
            Stop();
            if (m_waiter != null && m_waiter.m_wait == this)
            {
                m_waiter.Advance();
            }
        }
    }
}
