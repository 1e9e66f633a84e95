/*
 * Feeds touch input to the player's body: each LateUpdate, if a TouchController is assigned, it
 * reads the walk stick and, while that stick is pressed and MenuManager.I.game is true, passes the
 * stick vector to PlayerBodyControl.I.Move.
 */
using UnityEngine;

public class CFControll : MonoBehaviour {

	/// <summary>
	/// These are the indices passed to GetStick and GetZone.
	/// </summary>
	public const int STICK_WALK = 0,
					 STICK_FIRE = 1;

	public const int ZONE_SCREEN = 0,
					 ZONE_PAUSE = 1;

	public TouchController ctrl;

	void LateUpdate(){
		if( ctrl != null ){

			// получаем ссылки
			TouchStick ss = ctrl.GetStick( STICK_WALK );
			TouchStick ff = ctrl.GetStick( STICK_FIRE );
			TouchZone zz = ctrl.GetZone( ZONE_SCREEN );
			TouchZone pp = ctrl.GetZone( ZONE_PAUSE );

			// считываем данные CF версия ******************************************************



			if( ss.Pressed() && MenuManager.I.game ) 
			{
				Vector2 v2 = ss.GetVec();
				float tilt = ss.GetTilt();
				float angle = ss.GetAngle();
				TouchStick.StickDir di = ss.GetDigitalDir( true );
				Vector3 pos3d = ss.GetVec3d( false, 0 );

					PlayerBodyControl.I.Move(v2);
			}

		}// if( ctrl )
		
	}// LateUpdate
}
