/*
 * Destroys its own game object m_TimeOut seconds after Awake, which is one second by default.
 */
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class TimedObjectDestructor : MonoBehaviour
    {
        [SerializeField] private bool m_DetachChildren;
        [SerializeField] private float m_TimeOut = 1.0f;


        private void Awake()
        {
            Invoke("DestroyNow", m_TimeOut);
        }


        private void DestroyNow()
        {
            if (m_DetachChildren)
            {
                // Detaching first keeps the children from being destroyed along with this object.
                transform.DetachChildren();
            }
            DestroyObject(gameObject);
        }
    }
}
