/*
 * Holds public debug switches and values for creative mode, coins, gems, level and jump display.
 * It has no methods of its own.
 */
using UnityEngine;

public class _Debug : MonoInstance<_Debug> {

	public bool setCreatMode = false ;
	public bool setMoney = false ;
	public int coins = 0 ;
	public int gems = 0 ;

	public bool setLevel = false ;
	public int level ;
	public UILabel txtJump ;
	public bool continousJump ;
}
