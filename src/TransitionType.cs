/// <summary>
/// The two directions a screen fade can run.
/// </summary>
public enum TransitionType { FadeIn, FadeOut }; 
