// Stand-in for the engine's UI components: plain holders of what they show.
namespace UnityEngine.UI
{
	/// <summary>
	/// A label.
	/// </summary>
	public class Text : Component
	{
		public string text;
	}

	/// <summary>
	/// A picture, such as a button's face.
	/// </summary>
	public class Image : Component
	{
		public Sprite sprite;
	}
}
