// Stand-in for the Unity engine's Rigidbody: no simulation; its pose is its object's transform.
namespace UnityEngine
{
    public sealed class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public Vector3 centerOfMass { get; set; }

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        public void MovePosition(Vector3 target) { position = target; }

        public void MoveRotation(Quaternion target) { rotation = target; }

        /// <summary>No simulation: the force moves nothing.</summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position) { }
    }
}
