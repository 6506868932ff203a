// Stand-in for UnityEngine's Material (Unity 4 API as the game's scripts call it): the values the scripts set, no shader.
namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		// The renderer this material was copied for (see Renderer.materials).
		internal Renderer owner;

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTextureOffset = source.mainTextureOffset;
		}
	}
}
