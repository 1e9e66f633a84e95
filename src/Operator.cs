using UnityEngine;

public class Operator : MonoBehaviour
{
    public static Operator I;

	public Transform Navigator;

	public float swimTime = 0.5f;

    private Vector3 _ot;
    private Vector3 operatorTransform
    {
        get { return _ot; }
        set
        {
            // A new tween starts only when the target changes, so a running tween is not restarted
            // every fixed step.
            if (_ot != value)
            {
                _ot = value;
                SwimTo(_ot);
            }
        }
    }

	// Use this for initialization
	void Awake( ){
        // Set through the field, so no tween starts on load.
        _ot = transform.localPosition;
        I = this;
	}

    void FixedUpdate()
    {
        if (Navigator && Navigator.localPosition != operatorTransform)
            operatorTransform = Navigator.localPosition;
    }

	void SwimTo( Vector3 swimPos )
	{
		TweenPosition.Begin(gameObject, swimTime, swimPos);
	}
}
