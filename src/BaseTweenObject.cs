/// <summary>
/// Which value a tween object changes, and so which tweenValue type it holds.
/// </summary>
public enum TweenType {
	TweenPosition,
	TweenRotation,
	TweenAlpha
}

/// <summary>
/// The base of the tween objects in TweenObjects.cs; each subclass sets tweenType in its
/// constructor.
/// </summary>
[System.Serializable]
public class BaseTweenObject {
	public TweenType tweenType;
}
