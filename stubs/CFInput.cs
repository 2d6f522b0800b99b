// Stand-in for the touch-input asset (CFInput and its TouchController): no touch screen here, so CFInput
// answers from the engine stand-in's Input, and TouchController is a component that can be switched off.
using UnityEngine;

public static class CFInput
{
	public static float GetAxis(string name) { return Input.GetAxis(name); }
	public static bool GetButton(string name) { return Input.GetButton(name); }
	public static bool GetButtonDown(string name) { return Input.GetButtonDown(name); }
	public static bool GetButtonUp(string name) { return Input.GetButtonUp(name); }
	public static bool GetKey(KeyCode key) { return Input.GetKey(key); }
}

public class TouchController : MonoBehaviour { }
