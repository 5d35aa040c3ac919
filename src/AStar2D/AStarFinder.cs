using UnityEngine;
using System.Collections.Generic;

namespace AStar2D {
	/// <summary>
	/// A* over a grid of Node2D with four moves of cost 10 and a Manhattan estimate; obstacle cells
	/// have visitFlag 0.
	/// </summary>
	public class AStarFinder {

		public Node2D[,] grid;

		public AStarFinder() : this(8, 8) {
		}

		public AStarFinder(int width, int height) {
			grid = new Node2D[width, height];
			for (int x = 0; x < width; x++) {
				for (int y = 0; y < height; y++) {
					grid[x, y] = new Node2D { x = x, y = y, visitFlag = 1 };
				}
			}
		}

		/// <summary>
		/// Returns the path from start to end, both included, or null when there is none.
		/// </summary>
		public List<Node2D> findPath(int startX, int startY, int endX, int endY) {
			foreach (Node2D node in grid) {
				if (node.visitFlag != 0) node.visitFlag = 1;
				node.parent = null;
			}
			Node2D end = grid[endX, endY];
			List<Node2D> openTable = new List<Node2D>();
			Node2D start = grid[startX, startY];
			start.g = 0;
			start.h = start.f = Estimate(start, end);
			start.addToOpenTable();
			openTable.Add(start);

			int[] dx = { 1, -1, 0, 0 };
			int[] dy = { 0, 0, 1, -1 };
			while (openTable.Count > 0) {
				Node2D current = openTable[0];
				foreach (Node2D node in openTable) {
					if (node.f < current.f) current = node;
				}
				openTable.Remove(current);
				current.addToCloseTable();
				if (current == end) {
					List<Node2D> path = new List<Node2D>();
					string text = "AStar2D path:";
					for (Node2D node = end; node != null; node = node.parent) path.Insert(0, node);
					foreach (Node2D node in path) text += " (" + node.x + "," + node.y + ")";
					Debug.Log(text);
					return path;
				}
				for (int i = 0; i < 4; i++) {
					int x = current.x + dx[i], y = current.y + dy[i];
					if (x < 0 || y < 0 || x >= grid.GetLength(0) || y >= grid.GetLength(1)) continue;
					Node2D next = grid[x, y];
					if (!next.canVisited()) continue;
					int g = current.g + 10;
					if (!next.isInOpenTable()) {
						next.h = Estimate(next, end);
						next.addToOpenTable();
						openTable.Add(next);
					} else if (g >= next.g) {
						continue;
					}
					next.parent = current;
					next.g = g;
					next.f = g + next.h;
				}
			}
			Debug.Log("AStar2D: no path");
			return null;
		}

		private static int Estimate(Node2D from, Node2D to) {
			return 10 * (Mathf.Abs(to.x - from.x) + Mathf.Abs(to.y - from.y));
		}
	}
}
