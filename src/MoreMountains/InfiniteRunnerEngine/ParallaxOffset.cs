using UnityEngine;

namespace MoreMountains.InfiniteRunnerEngine
{
    /// <summary>
    /// A simple script that offsets a texture to create a parallaxing effect
    /// </summary>
	public class ParallaxOffset : MonoBehaviour 
	{
		/// the speed at which the attached object will scroll its texture
		public float Speed;
		/// the only instance for this class (singleton pattern)
		public static ParallaxOffset CurrentParallaxOffset;

		protected float _position;
		protected float yOffset;

        /// On start, we store our instance, and get the y offset of the texture we're scrolling
        protected virtual void Start()
		{
			// The last one to start becomes the static instance.
			CurrentParallaxOffset = this;
			yOffset = GetComponent<Renderer>().material.mainTextureOffset.y;
		}

		/// At Update() we make our background parallaxing more halfway
		protected virtual void Update () 
		{
			if (LevelManager.Instance != null)
				_position += Speed/300 * LevelManager.Instance.Speed * Time.deltaTime;
			else
				_position += Speed/300 * Time.deltaTime;

			// Wrapping above 1 keeps the offset small. The texture repeats, so a jump of exactly 1
			// cannot be seen.
			if (_position > 1)
			{
				_position--;
			}

			// we scroll the associated material's texture
			GetComponent<Renderer>().material.mainTextureOffset = new Vector2(_position,yOffset);
		}
	}
}
