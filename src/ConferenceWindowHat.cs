/*
 * Flies the object from the world origin to a point over time seconds and then deactivates it;
 * OnEnable puts it back at the origin in the init state.
 */
using UnityEngine;


public class ConferenceWindowHat : MonoBehaviour
{
	public float time;

	private enum eHatState
	{
		HAT_STATE_INIT,
		HAT_STATE_FLY,
		HAT_STATE_END
	}

	eHatState state;
	Vector3 start;
	Vector3 end;
	float currentTime;

	void OnEnable()
	{
		transform.position	= new Vector3( 0, 0, 0 );
		state				= eHatState.HAT_STATE_INIT;
	}

	public void StartMove( Vector3 endPosition )
	{
		start	= new Vector3( 0, 0, 0 );
		end		= endPosition;
		currentTime	= 0.0f;

		state		= eHatState.HAT_STATE_FLY;
	}

	void Update()
	{
		if ( state == eHatState.HAT_STATE_FLY )
		{
			currentTime	+= Time.deltaTime;
			// Lerp clamps its factor to 1, so the last frame lands exactly on end.
			transform.position = Vector3.Lerp( start, end, currentTime / time );

			if ( currentTime >= time )
			{
				state	= eHatState.HAT_STATE_END;
				gameObject.SetActive( false );
			}
		}
	}
}
