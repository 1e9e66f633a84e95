/*
 * Makes this object follow Navigator: FixedUpdate copies Navigator's local position into
 * targetPosition, whose setter starts a TweenPosition of swimTime seconds only when the target
 * changes. Awake stores the start position and sets the static instance I.
 */
using UnityEngine;

public class Operator : MonoBehaviour
{
    public static Operator I;

	public Transform Navigator;

	public float swimTime = 0.5f;

    private Vector3 _target;
    private Vector3 targetPosition
    {
        get { return _target; }
        set
        {
            if (_target != value)
            {
                _target = value;
                SwimTo(_target);
            }
        }
    }

	// Use this for initialization
	void Awake( ){
        _target = transform.localPosition;
        I = this;
	}

    void FixedUpdate()
    {
        if (Navigator && Navigator.localPosition != targetPosition)
            targetPosition = Navigator.localPosition;
    }

	void SwimTo( Vector3 swimPos )
	{
		TweenPosition.Begin(gameObject, swimTime, swimPos);
	}
}
