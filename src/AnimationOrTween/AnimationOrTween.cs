namespace AnimationOrTween
{
  /// <summary>
  /// Specified which way is tween animation going.
  /// </summary>

  public enum Direction
  {
    /// <summary>
    /// The signs match the tween's play direction: -1 plays in reverse, 1 plays forward.
    /// </summary>
    Reverse = -1,
    Toggle = 0,
    Forward = 1,
  }

  /// <summary>
  /// In combination with Tweener's "Start If" set to "Enabled", defines when does
  /// the tweener get disabled.
  /// </summary>

  public enum DisableCondition
  {
    /// <summary>
    /// Negative means disable after playing in reverse, positive means disable after playing
    /// forward; zero never disables.
    /// </summary>
    DisableAfterReverse = -1,
    DoNotDisable = 0,
    DisableAfterForward = 1,
  }

  /// <summary>
  /// This variable doesn't necessarily reflect what will happen to the object -- it just tells the animation or tweening
  /// whether its considered active or not. Animation, for example, may continue playing for a bit after it's been disabled.
  /// In combination with Tweener's "Start If" set to "Disabled", the tweener will be disabled once the animation
  /// completes. If, however, "Start If" is set to "Enabled", nothing will happen once the animation reaches the
  /// specified state, it will only enable it.
  /// </summary>

  public enum EnableCondition
  {
    /// <summary>
    /// Zero is the default, so a tween does nothing unless EnableThenPlay is chosen.
    /// </summary>
    DoNothing = 0,
    EnableThenPlay = 1,
  }
}
