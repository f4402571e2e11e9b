using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.InfiniteRunnerEngine
{
	/// <summary>
	/// This class represents a parallax background, and should be attached to it.
	/// It tiles and moves the object this component is attached to to create a parallaxing background effect.
	/// </summary>
	public class Parallax : ObjectBounds 
	{
		/// the speed at which the background is scrolling
		public float ParallaxSpeed;

		protected GameObject _clone;
		protected Vector3 _movement;
		protected Vector3 _initialPosition;
		protected float _width;

		/// at the beginning of the level, we do some setup
		protected virtual void Start () 
		{
			// The width must be read before the clone exists. The clone is laid edge to edge on
			// the right.
			_width = GetBounds().size.x;
			_initialPosition = transform.position;
			ResetData();
		}

		public void ResetData()
		{
			// Destroys the old clone so repeated resets do not pile up copies.
			if (_clone != null)
				Destroy (_clone);
			transform.position = _initialPosition;
			_clone = (GameObject)Instantiate(gameObject, 
				new Vector3(transform.position.x + _width, transform.position.y, transform.position.z), transform.rotation);
			Parallax script = _clone.GetComponent<Parallax>();
			// The clone's own Parallax is removed so it does not spawn clones of its own. The
			// original moves both.
			Destroy(script);
		}

		/// at each frame, we move our background slightly to the left
		protected virtual void Update () 
		{
            if (!RunGameManager.Instance.CheckHaikeiMove())
            {
                return;
            }
            if (LevelManager.Instance != null)
				_movement = Vector3.left * (ParallaxSpeed / 10) * LevelManager.Instance.Speed * Time.deltaTime;
			else
				_movement = Vector3.left * ((ParallaxSpeed / 10) * Time.deltaTime);
		
				// The clone and the original move by the same amount, so they stay one width
				// apart.
				_clone.transform.Translate(_movement);
				transform.Translate(_movement);

			// if the background has scrolled past its width, we move it to the right and to the right of its clone
			if (transform.position.x + _width < _initialPosition.x) 
			{
				transform.Translate(Vector3.right * _width);
				_clone.transform.Translate(Vector3.right * _width);
			}
		}
	}
}
