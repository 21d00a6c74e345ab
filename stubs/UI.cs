// Stand-in for Unity's UI package (UnityEngine.UI.Text and Toggle): only what the game's scripts
// call. Nothing is drawn; the example shows the text.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize = 14;
	}

	public class Toggle : Component
	{
		public bool isOn;
	}
}
