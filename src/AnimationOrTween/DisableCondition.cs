namespace AnimationOrTween
{
	/// <summary>
	/// What to do if the implementing object is disabled when the animation finishes playing (or is disabled).
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// The sign matches the playback direction in Direction after which the object is disabled.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
