/*
 * On each enable, the object casts upward from its own position against three named layers and, on
 * a hit, moves itself to the hit collider's position plus PositionOffset.
 */
using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.InfiniteRunnerEngine
{
    public class RepositionOnStart2D : MonoBehaviour 
    {
        public Vector3 PositionOffset;
        /// <summary>
        /// Maximum upward length of the casts, in world units.
        /// </summary>
        protected float RaycastLength = 20f;

        protected virtual void OnEnable()
        {
            RaycastHit2D raycast;
            RaycastHit2D raycast2;

            // The mask ORs one bit per layer index from LayerMask.NameToLayer, so a hit on any of
            // the three layers counts.
            raycast = MMDebug.RayCast(transform.position,Vector2.up,RaycastLength,1 << LayerMask.NameToLayer("Ground") | 1 << LayerMask.NameToLayer("BlockLayer") | 1 << LayerMask.NameToLayer("TamaYukaLayer"),true,Color.gray);
            raycast2 = MMDebug.RayCast(transform.position, Vector2.up, RaycastLength, 1 << LayerMask.NameToLayer("Ground") | 1 << LayerMask.NameToLayer("BlockLayer") | 1 << LayerMask.NameToLayer("TamaYukaLayer"), true, Color.gray);

            if (raycast)
            {
                Reposition(raycast.collider.transform.position);
            }

            if (raycast2)
            {
                Reposition(raycast2.collider.transform.position);
            }
        }

        /// <summary>
        /// Uses the hit collider's transform position, not the hit point: a collider at (5, 2, 0)
        /// with offset (0, 1, 0) puts the object at (5, 3, 0).
        /// </summary>
        protected virtual void Reposition(Vector3 repositionOrigin)
        {
            Vector3 newPosition;

            newPosition.x = repositionOrigin.x + PositionOffset.x;
            newPosition.y = repositionOrigin.y + PositionOffset.y;
            newPosition.z = repositionOrigin.z + PositionOffset.z;

            transform.position = newPosition;
        }
    }
}
