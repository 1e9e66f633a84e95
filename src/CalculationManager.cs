/*
 * Treats scale as a circle's diameter, with pi taken as 3.14, turning mass into area via
 * GameManager.SquarePerMass and then area into diameter.
 */
using UnityEngine;

public class CalculationManager : MonoBehaviour {
    private const float Pi = 3.14f;

    public static float GetNewScaleBySquare(float newS)
    {   
        // Inverts GetSquareBySide: area 1 gives sqrt(1.2739) ≈ 1.13, and 3.14 × 1.13² / 4 ≈ 1.
        float Sq = 1.2738853f;  // 1 / Pi * 4
        return Mathf.Sqrt(newS * Sq);
    }

    public static float GetSquareBySide(float a)
    {        
        return Pi * Mathf.Pow(a, 2) / 4;
    }

    public static float GetScaleByMass(int mass)
    {
        float S = mass * GameManager.SquarePerMass;
        return GetNewScaleBySquare(S);
    }
}
