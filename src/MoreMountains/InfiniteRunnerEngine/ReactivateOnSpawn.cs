using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.InfiniteRunnerEngine
{
    /// <summary>
    /// Add this class to an object and when the game is started over, if its parent object was disabled
    /// it'll get automatically reactivated
    /// </summary>
    public class ReactivateOnSpawn : MonoBehaviour
    {
        /// <summary>
        /// Clear this to keep the object disabled when the player revives.
        /// </summary>
        public bool ShouldReactivate = true;

        /// This method will be called when the player is revived, it will reactivate the object (if ShouldReactivate is true)
        public virtual void Reactivate()
        {
            if (ShouldReactivate)
            {
                // This only reactivates this object. It does not touch its parent.
                gameObject.SetActive(true);
            }
        }
    }
}
