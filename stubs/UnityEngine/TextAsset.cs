// Stand-in for UnityEngine's TextAsset (Unity 4 API as the game's scripts call it): a text file loaded by Resources.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }

		public string text { get; private set; }
	}
}
