// Stand-in for the engine's EventSystem: EventSystem.current is set while the scene's EventSystem
// is enabled. The host taps buttons directly, so no touch is ever over the UI.
namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get; set; }

		void OnEnable()
		{
			if (current == null)
			{
				current = this;
			}
		}

		void OnDisable()
		{
			if (current == this)
			{
				current = null;
			}
		}

		public bool IsPointerOverGameObject(int pointerId)
		{
			return false;
		}
	}
}
