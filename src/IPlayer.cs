using UnityEngine;

/// <summary>
/// One of the eleven players in main.players: the AI keepers and chasers, the seekers and the local
/// player in slot 3.
/// </summary>
public interface IPlayer {
	Transform getTransform();
	void setHeldBall(bool active);
	int getMyType();
	void dontCatchNow();
	void playHit();
	void setVisible(bool status);
}
