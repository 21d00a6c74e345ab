// Stand-in for the cakeslice outline image effect (a renderer effect): it only keeps whether an
// object is outlined, in which of the two colours, and what the two colours are.
using UnityEngine;

namespace cakeslice
{
	public class Outline : MonoBehaviour
	{
		public int color;
	}

	public class OutlineEffect : MonoBehaviour
	{
		public Color lineColor1;
		public Color lineColor2;
	}
}
