namespace AnimationOrTween
{
	/// <summary>
	/// Type of animations the tweener can start.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The values are signs: -1 plays backward, 1 forward, 0 toggles.
		/// </summary>
		Reverse		= -1,
		Toggle		= 0,
		Forward		= 1,
	}
}
