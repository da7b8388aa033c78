// Stands in for HTMLEngine.NGUI.NGUIHtmlComponent: the component put on a laid-out HTML element, carrying its parameter.
using UnityEngine;

namespace HTMLEngine.NGUI
{
	public class NGUIHtmlComponent : MonoBehaviour
	{
		public string param;
	}
}
