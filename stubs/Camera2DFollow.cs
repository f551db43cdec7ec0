// Stand-in for Unity Standard Assets' 2D camera follow, which can't be had here: each frame it
// moves its object toward the target's x and y, keeping its z, the more slowly the larger the
// damping; with no target it stays where it is.
using UnityEngine;

namespace UnityStandardAssets._2D
{
    public class Camera2DFollow : MonoBehaviour
    {
        public Transform target;
        public float damping = 1;

        void Update()
        {
            if (target == null) return;
            Vector3 goal = new Vector3(target.position.x, target.position.y, transform.position.z);
            transform.position = Vector3.Lerp(transform.position, goal, Time.deltaTime / damping);
        }
    }
}
