using UnityEngine;

namespace Doodle
{
	/// <summary>
	/// Base of the UI windows that StateChangeListener reports.
	/// </summary>
	public class UIWindowBase : MonoBehaviour
	{
	}
}
