/*
 * Keeps a rotating turn among registered thread ids. AddThreadToList gives the turn to the first
 * thread, and once a second joins it starts a one-second timer. That timer's callback clears
 * IsRunning while more than one thread is registered; ChangeThread then hands the turn to the next
 * id and sets IsRunning again. RemoveThreadFromList passes the turn on if the leaver holds it and
 * stops the timer when one thread remains. All state is static and shared across the process.
 */
using System.Collections.Generic;
using System.Threading;

namespace Welnolin.Common
{
    public class MultiReadHelper
    {
        /// <summary>
        /// Guards list changes in AddThreadToList and RemoveThreadFromList.
        /// </summary>
        private static readonly object _lock = new object();

        private static readonly List<int> _currentThreads = new List<int>();

        public static int? CurrentlyExecutedThread { get; set; } = null;
        public static bool IsRunning { get; set; } = false;
        public static Timer Timer { get; set; } = null;

        public static void CreateTimer()
        {
            if (Timer == null)
            {
                // First tick after one second, then every second.
                Timer = new Timer(TimerCallback, null, 1000, 1000);
                IsRunning = true;
                NLogDebug.WriteLine("Creating timer");

            }
        }

        public static void DeleteTimer()
        {
            // Acts only when exactly one thread remains registered.
            if (_currentThreads.Count == 1 && Timer != null)
            {
                Timer.Dispose();
                Timer = null;
                NLogDebug.WriteLine("Dleting timer");
            }
        }

        public static void TimerCallback(object state)
        {
            if (_currentThreads.Count > 1)
            {
                IsRunning = false;
            }
            NLogDebug.WriteLine("Timer callback");
        }

        public static void ChangeThread()
        {
            NLogDebug.WriteLine($"Changing Thread. Old thread {CurrentlyExecutedThread}");
            var a = _currentThreads.IndexOf((int)CurrentlyExecutedThread);
            // Steps cyclically in list order: with [7, 9, 12] and 12 holding the turn, index 2
            // becomes (2 + 1) % 3 = 0, giving 7.
            CurrentlyExecutedThread = _currentThreads[(a + 1) % _currentThreads.Count];
            NLogDebug.WriteLine($"Changing Thread. New thread {CurrentlyExecutedThread}");
            IsRunning = true;
        }

        public static void AddThreadToList(int threadId)
        {
            lock (_lock)
            {
                _currentThreads.Add(threadId);
                NLogDebug.WriteLine($"Adding thread {threadId}");
                if (_currentThreads.Count == 1)
                {
                    CurrentlyExecutedThread = threadId;
                }
                else if (_currentThreads.Count > 1 && Timer == null)
                {
                    CreateTimer();
                }
            }
        }

        public static void RemoveThreadFromList(int threadId)
        {
            lock (_lock)
            {
                // A leaving thread that holds the turn passes it before its id is removed, so
                // IndexOf still finds it; one that doesn't hold it leaves the turn where it is.
                if (_currentThreads.Count > 1 && CurrentlyExecutedThread == threadId)
                {
                    ChangeThread();
                }

                _currentThreads.Remove(threadId);
                NLogDebug.WriteLine($"Removing thread {threadId}");
                if (_currentThreads.Count == 1)
                {
                    DeleteTimer();
                }
            }
        }

        public static bool IsExcangeInProgress()
        {
            // True while any thread is registered.
            return _currentThreads.Count > 0;
        }
    }
}
