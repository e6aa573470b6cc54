/*
 * Invokes one UnityEvent, set up in the inspector, when a trigger or collision contact with this
 * object begins, with a flag to switch off each source. ApplyForce can be wired as that event's
 * target to push nearby rigidbodies outward.
 */
using UnityEngine;
using UnityEngine.Events;

namespace SWS {
    public class EventCollisionTrigger : MonoBehaviour
    {
        // Event to be invoked on trigger or collision
        public UnityEvent myEvent;

        // if false event will not be invoked on trigger
        public bool onTrigger = true;

        // if false event will not be invoked on collision
        public bool onCollision = true;

        /// <summary>
        /// Unity sends trigger and collision messages only when at least one side has a Rigidbody.
        /// </summary>
        void OnTriggerEnter(Collider other)
        {
            if (!onTrigger)
                return;

            myEvent.Invoke();
        }

        void OnCollisionEnter(Collision other)
        {
            if (!onCollision)
                return;

            myEvent.Invoke();
        }

        /// <summary>
        /// Searches a sphere of radius 5 around this object, including this object's own collider.
        /// Each navMove found is stopped, its agent disabled and its collider made solid, so
        /// physics can move it.
        /// </summary>
        public void ApplyForce(int power)
        {
            // call method from UnityEvent via inspector
            Vector3 hit = transform.position;
            float radius = 5.0F;

            // get all objects nearby
            Collider[] affectedObjects =
                Physics.OverlapSphere(hit, radius);

            // apply forces to all objects
            foreach (Collider affObj in affectedObjects)
            {
                navMove tmp = affObj.GetComponent<navMove>();
                if (tmp != null)
                {
                    // stop navmove objects
                    tmp.Stop();
                    // Objects with navMove are expected to also carry a NavMeshAgent, because the
                    // result is used without a check.
                    affObj.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;

                    // remove trigger property - issues on systems with no push-active-objects
                    affObj.isTrigger = false;
                }
                
                Rigidbody affRig = affObj.GetComponent<Rigidbody>();

                if (affRig != null)
                {
                    // Every rigidbody gets the explosion force from this object's position, with
                    // an upward modifier of 100 that lifts it as it is pushed.
                    affRig.AddExplosionForce(power, hit, radius, 100.0F);
                }
            }
        }
    }
}
