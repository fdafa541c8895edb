using System;
using System.Collections;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    /// <summary>
    /// Schedules one action per entry when the object wakes. Each delay counts from Awake on its
    /// own, not from the end of the previous entry.
    /// </summary>
    public class TimedObjectActivator : MonoBehaviour
    {
        public enum Action
        {
            Activate,
            Deactivate,
            Destroy,
            ReloadLevel,
            Call,
        }

        [Serializable]
        public class Entry
        {
            public GameObject target; //the game object to target
            public Action action; //the action to perform on the target
            public float delay; //the delay after which to perform the action
        }

        [Serializable]
        public class Entries
        {
            public Entry[] entries; //the entries of the class
        }

        //Our List of actions
        public Entries entries = new Entries();


        private void Awake ()
        {
            //loops through all the actions
            foreach (var entry in entries.entries)
            {
                switch (entry.action)
                {
                    case Action.Activate:
                        StartCoroutine (Activate (entry));
                        break;
                    case Action.Deactivate:
                        StartCoroutine (Deactivate (entry));
                        break;
                    case Action.Destroy:
                        // This uses the engine's delayed Destroy rather than a coroutine, so it
                        // still happens if this component is disabled or destroyed first.
                        Destroy (entry.target, entry.delay);
                        break;
                    case Action.ReloadLevel:
                        StartCoroutine (ReloadLevel (entry));
                        break;
                }
            }
        }


        /// <summary>
        /// Coroutines stop if this GameObject is deactivated before the delay ends, and then the
        /// target is never changed.
        /// </summary>
        private IEnumerator Activate (Entry entry)
        {
            //Wait the required time and then activate the target
            yield return new WaitForSeconds (entry.delay);
            entry.target.SetActive (true);
        }


        private IEnumerator Deactivate (Entry entry)
        {
            //Wait the required time and then deactivate the target
            yield return new WaitForSeconds (entry.delay);
            entry.target.SetActive (false);
        }


        private IEnumerator ReloadLevel (Entry entry)
        {
            //Wait the required time and then reload the currently active level
            yield return new WaitForSeconds (entry.delay);
            // Reloads the current scene, which restarts every object in it, this one included.
            Application.LoadLevel (Application.loadedLevel);
        }
    }
}
