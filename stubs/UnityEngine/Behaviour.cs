// Stand-in for UnityEngine's Behaviour: a component that can be enabled and disabled (Unity 4 API as the game's scripts call it).
namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool enabledValue = true;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				MonoBehaviour script = this as MonoBehaviour;
				if (script != null && gameObject != null && gameObject.activeInHierarchy)
				{
					if (value) script.wake();
					else script.sleep();
				}
			}
		}
	}
}
