// Stand-in for Unity's uGUI (UnityEngine.UI): Image and Text keep the color the scripts set; nothing is drawn.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Image : Graphic { }
	public class Text : Graphic { }
}
