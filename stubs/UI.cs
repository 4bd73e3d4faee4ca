// Stand-in for Unity's UI components: texts and buttons keep their state; clicks come from the host.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}
