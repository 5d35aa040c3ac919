using UnityEngine;

namespace AStar2D {
	/// <summary>
	/// One grid cell in the 2D path search, holding its score and search state.
	/// </summary>
	public class Node2D {

		public int x;
		public int y;
		
		/// <summary>
		/// Following parent links from the end node leads back to the start and gives the path.
		/// </summary>
		public Node2D parent;// from which node to end node
		public int f; // G + H
		public int g;
		public int h;
		
		/// <summary>
		/// Only 1 and 2 count as visitable, so closed (-1) and obstacle (0) cells are skipped.
		/// </summary>
		public int visitFlag; //  1: can visit,  -1: already added to closetable,  0:obstacle  2:In open table
		
		public bool canVisited(){
			// True for open-table cells too, since 2 is above zero.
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
