/*
 * Rebuilds a tagged text summary of the node's damage and magic cost, each with its change at the
 * next level, reusing the inherited builder.
 */
using UnityEngine;

public class MagicNode : NodeCombat {
	
	#region Override
	public override void ChangeExtraDescription(){
		//Change damage and magicCost description
		extraDescription.Length = 0;
		float damage = GetDamage();
		float nextDamage = GetNextDamage();
		int magicCost = GetMagicCost();
		int nextMagicCost = GetNextMagicCost();
		
		// A zero next damage leaves out the whole damage part.
		if(nextDamage != 0){
			extraDescription.Append("[00ffb4]Damage: ");
			extraDescription.Append(damage);
			if(nextDamage != damage){
				float sub = (nextDamage - damage);
				if(sub > 0)
					extraDescription.Append("[f4e200]+");
				else
					extraDescription.Append("[ff0000]-");
				extraDescription.Append(Mathf.Abs(sub));
				extraDescription.Append(" ");
			}
			else{
				extraDescription.Append("    ");
			}
		}
		
		
		if(nextMagicCost != 0){
			extraDescription.Append("[00ffb4]Cost: ");
			extraDescription.Append(magicCost);
			if(magicCost != nextMagicCost){
				int sub = (nextMagicCost - magicCost);
				// Rising cost gets the red tag and falling cost the yellow one, the reverse of
				// damage.
				if(sub > 0)
					extraDescription.Append("[ff0000]+");
				else
					extraDescription.Append("[f4e200]-");
				extraDescription.Append(Mathf.Abs(sub));
			}
		}
	}
	#endregion
}
