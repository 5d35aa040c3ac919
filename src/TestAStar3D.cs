/*
 * Runs one 3D path search from (0,0,0) to (4,4,4) at Start.
 */
using UnityEngine;
using AStar3D;

public class TestAStar3D : MonoBehaviour {

	void Start () {

		AStarFinder agent = new AStarFinder();
		agent.findPath( 0,0,0, 4,4,4 );

	}

	void Update () {
	
	}
}
