using System;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    /// <summary>
    /// Camera follower that trails the target at a fixed horizontal distance while easing toward
    /// its yaw and height. It runs in LateUpdate, so it reads the target after the target has moved
    /// this frame.
    /// </summary>
    public class SmoothFollow : MonoBehaviour
    {
        [SerializeField] private Transform target;
        /// <summary>
        /// Each damping value times deltaTime is the lerp factor. Zero never moves that axis, and a
        /// factor of 1 or more snaps straight to the wanted value.
        /// </summary>
        [SerializeField] private float rotationDamping;
        [SerializeField] private float heightDamping;
        [SerializeField] private float distance = 10.0f;
        [SerializeField] private float height = 5.0f;


        // Use this for initialization
        private void Start()
        {
        }


        // Update is called once per frame
        private void LateUpdate()
        {
            // Early out if we don't have a target
            if (!target) return;

            // Calculate the current rotation angles
            float wantedRotationAngle = target.eulerAngles.y;
            float wantedHeight = target.position.y + height;

            float currentRotationAngle = transform.eulerAngles.y;
            float currentHeight = transform.position.y;

            // Damp the rotation around the y-axis
            currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping*Time.deltaTime);

            // Damp the height
            currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping*Time.deltaTime);

            // Convert the angle into a rotation
            Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);

            // Set the position of the camera on the x-z plane to:
            // distance meters behind the target
            transform.position = target.position;
            // Only the damped yaw is used, so the camera sits distance metres behind the target on
            // the x-z plane whatever the target's pitch. The y set here is replaced just below.
            transform.position -= currentRotation*Vector3.forward*distance;

            // Set the height of the camera
            transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);

            // Always look at the target
            transform.LookAt (target);
        }
    }
}
