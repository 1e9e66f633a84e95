namespace AnimationOrTween
{
	/// <summary>
	/// What to do if the implementing object is disabled when the animation playback starts.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// The numeric values are fixed explicitly, so reordering the names keeps their values.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}
}
