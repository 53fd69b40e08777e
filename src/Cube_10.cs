/*
 * A board cell for level 10 that remembers its grid index and, when tapped while the timer runs,
 * asks HorseControl to move there.
 */
using UnityEngine;

public class Cube_10 : MonoBehaviour {

	int pos_I=0;
	int pos_J=0;
	
	private void Awake() {
		// Reads the indices that PositionControl.CreateCube sets just before spawning this cell.
		pos_I=PositionControl.position_I;
		pos_J=PositionControl.position_J;
	}
	
	private void OnMouseDown() {
		if(TimeControl.isStart)
		{
			HorseControl.Target_I=pos_I;
			HorseControl.Target_J=pos_J;
			HorseControl.JugeMove=true;
		}
	}
	
	private void Update() {
		if(SceneControl.recycle)
			Destroy (this.gameObject);
	}
}
