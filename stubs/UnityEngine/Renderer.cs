// Stand-in for UnityEngine's Renderer and MeshRenderer (Unity 4 API as the game's scripts call it): holds materials, draws nothing.
namespace UnityEngine
{
	public class Renderer : Component
	{
		// A blank material stands in for the missing art's own.
		Material[] shared = { new Material() };

		// The renderer's own copies: made once, on first use, so changes touch this renderer only.
		public Material[] materials
		{
			get
			{
				Material[] own = (Material[])shared.Clone();
				for (int i = 0; i < own.Length; i++)
				{
					if (own[i] != null && own[i].owner != this)
					{
						own[i] = new Material(own[i]);
						own[i].owner = this;
					}
				}
				shared = own;
				return (Material[])own.Clone();
			}
			set { shared = (Material[])value.Clone(); }
		}

		public Material material
		{
			get { return materials[0]; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}
}
