/// <summary>
/// The local player on the phone screen: the same player as in VR, but boost is an on-screen button
/// held down and the throw is an on-screen button, with no pass target needed.
/// </summary>
public class controllerPhone : controller {

	bool boostHeld = false;
	bool throwPressed = false;

	public void boostDown () {
		boostHeld = true;
	}

	public void boostUp () {
		boostHeld = false;
	}

	public void throwButton () {
		throwPressed = true;
	}

	protected override bool boosting () {
		return boostHeld;
	}

	// A press counts for the frame after it only.
	protected override bool throwing () {
		bool pressed = throwPressed;
		throwPressed = false;
		return pressed;
	}
}
