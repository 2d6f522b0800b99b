// Stand-in for the NGUI asset's TweenScale and UIWidget: a tween jumps straight to its end scale (panel
// shown or hidden), and a widget keeps its alpha.
using UnityEngine;

public class TweenScale : MonoBehaviour
{
	public Vector3 from, to;

	public void PlayForward() { transform.localScale = to; }
	public void PlayReverse() { transform.localScale = from; }
}

public class UIWidget : MonoBehaviour
{
	public float alpha = 1;
}
