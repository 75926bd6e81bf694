// Replacement of the third-party first-person asset's FPSPlayer, written from its caller (TerroristAI):
// the player's hit points and the damage enemies apply.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
	public float hitPoints = 100.0f;

	public void ApplyDamage(float damage, Transform attacker, bool isMelee)
	{
		hitPoints -= damage;
		if (hitPoints < 0.0f)
			hitPoints = 0.0f;
	}
}
