// Stand-ins for Unity's rendering types. Nothing is drawn; sprites have a size so bounds are real.
using System;
using System.IO;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
		public Color color = Color.white;
	}

	public class Sprite : Object
	{
		[SerializeField] Rect m_Rect;
		[SerializeField] float m_PixelsPerUnit = 100f;
		public Rect rect { get { return m_Rect; } }
		public float pixelsPerUnit { get { return m_PixelsPerUnit; } }
		/// <summary>Centred on the pivot, in units: the rect's pixels over pixels per unit.</summary>
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(m_Rect.width / m_PixelsPerUnit, m_Rect.height / m_PixelsPerUnit, 0)); } }

		public static Sprite Create(string name, float widthPixels, float heightPixels, float pixelsPerUnit = 100f)
		{
			return new Sprite { name = name, m_Rect = new Rect(0, 0, widthPixels, heightPixels), m_PixelsPerUnit = pixelsPerUnit };
		}

		/// <summary>A placeholder image file: a PNG's size is read from its header, anything else is 100×100 pixels.</summary>
		internal static Sprite FromFile(string file)
		{
			float w = 100, h = 100;
			byte[] b = File.ReadAllBytes(file);
			if (b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
			{
				w = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
				h = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
			}
			return Create(Path.GetFileNameWithoutExtension(file), w, h);
		}
	}

	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		Material own;
		public Material material { get { return own ?? (own = new Material()); } set { own = value; } }
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public override Bounds bounds
		{
			get
			{
				if (sprite == null) return base.bounds;
				Vector3 s = transform.lossyScale;
				Vector3 size = sprite.bounds.size;
				return new Bounds(transform.position, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
			}
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Color backgroundColor = Color.black;
	}
}
