using UnityEngine;

namespace MoreMountains.InfiniteRunnerEngine
{
    /// <summary>
    /// This class allows you to move objects at the specified speed and acceleration
    /// </summary>
    public class MovingObject : MonoBehaviour
    {
        public float Speed;
        public float Acceleration;
        public Vector3 Direction = Vector3.left;
        protected Vector3 _movement;
        protected float _initialSpeed;


        /// On Awake, we initialize our Speed
        protected virtual void Awake()
        {
            // The inspector speed is kept, so pooled objects reset any acceleration they built up
            // when they are re-enabled.
            _initialSpeed = Speed;
        }

        /// On enable, we reset everything
        protected virtual void OnEnable()
        {
            Speed = _initialSpeed;
        }

        /// At Update() we move the object
        protected virtual void Update()
        {
            Move();
        }

        /// Moves the object at the desired speed and acceleration
        public virtual void Move()
        {
            // Stops whenever the run manager reports that scrolling is paused.
            if (!RunGameManager.Instance.CheckHaikeiMove())
            {
                return;
            }
            if (LevelManager.Instance == null)
                _movement = Direction * (Speed / 10f) * Time.deltaTime;
            else
                _movement = Direction * (Speed / 10f) * LevelManager.Instance.Speed * Time.deltaTime;

            transform.Translate(_movement, Space.World);

            // Acceleration is applied after the move, so it takes effect from the next frame.
            Speed += Acceleration * Time.deltaTime;
        }
    }	
}
