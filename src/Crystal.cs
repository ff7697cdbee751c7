/*
 * Collectible whose catch radius follows the magnetism radius on each listen, and which flies
 * toward the player and shrinks once collected.
 */
using UnityEngine;

/// <summary>
/// Crystal.
/// </summary>
public class Crystal : PowerupScriptCS
{
	protected override void Listen ()
	{
		fCatchRadius = hPowerupsMainControllerCS.getMagnetismRadius();
		base.Listen ();
	}

	/// <summary>
	/// Shows the hide crystal.
	/// </summary>
	protected override void HidePowerUp (){
		if(hPowerupsMainControllerCS.isPowerupActive(PowerUps.Magnetism)
		   ||hPowerupsMainControllerCS.isPowerupActive(PowerUps.Aircraft)){
			// The lerp factor is Time.time minus StartTime, for example 0.1 after a tenth of a
			// second. Without a magnet or aircraft, the factor is five times larger for position
			// and 500 times for scale.
			transform.position = Vector3.Lerp( transform.position, tPlayer.position+new Vector3(1,5,0), (Time.time - StartTime));
			transform.localScale = Vector3.Lerp( transform.localScale, new Vector3(0.1f,0.1f,0.1f), (Time.time - StartTime));
		}else{
			transform.position = Vector3.Lerp( transform.position, tPlayer.position+v3CollectOffeset, (Time.time - StartTime)*5);
			transform.localScale = Vector3.Lerp( transform.localScale, new Vector3(0.01f,0.01f,0.01f), (Time.time - StartTime)*500);

		}

		// Once 0.2 seconds pass after StartTime, the object deactivates wherever the lerp has
		// reached.
		if(Time.time - StartTime > 0.2f){
			gameObject.SetActive(false);
		}
	}
}
