using UnityEngine;

namespace AStar3D {
	/// <summary>
	/// One cell in the 3D path search; fields and flags match Node2D with an added z.
	/// </summary>
	public class Node3D {

		public int x;
		public int y;
		public int z;
		
		public Node3D parent;// from which node to end node
		public int f; // G + H
		public int g;
		public int h;
		
		public int visitFlag; //  1: can visit,  -1: already added to closetable,  0:obstacle  2:In open table
		
		public bool isObstacle(){
			return visitFlag == 0;
		}
		
		public bool canVisited(){
			// True for both 1 and 2, so open-table cells still count as visitable.
			return visitFlag > 0;
		}
		public bool isInOpenTable(){
			return visitFlag == 2;
		}
		public void addToCloseTable(){
			// Closing a cell makes canVisited false.
			visitFlag = -1;
		}
		public void addToOpenTable(){
			visitFlag = 2;
		}
	}
}
