/*
 * Pairs an integer world id with a mutable StringBuilder name.
 */
using System.Text;


public class WorldInfo{
	public int id;
	public StringBuilder name;
	
}
