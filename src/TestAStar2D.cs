/*
 * Runs one 2D path search from (0,0) to (4,3) at Start.
 */
using UnityEngine;
using AStar2D;

public class TestAStar2D : MonoBehaviour {

	void Start () {

		AStarFinder agent = new AStarFinder();
		agent.findPath( 0, 0, 4, 3 );

	}
	
	void Update () {
	
	}
}
