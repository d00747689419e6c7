/*
 * Three serializable tween descriptions for position, rotation and alpha, each of which tags
 * itself with its TweenType in the constructor. tweenValue is a public field that Unity
 * serializes, while startValue is a property over a private field, so Unity does not save it with
 * the object.
 */
using UnityEngine;

[System.Serializable]
public class TweenPositionObject : BaseTweenObject {
	public Vector3 tweenValue;
	private Vector3 _startValue;
	
	public TweenPositionObject() { 
		this.tweenType = TweenType.TweenPosition; 
	}
	
	public Vector3 startValue { 
		get {
			return _startValue;
		} 
		set {
			this._startValue = value;
		} 
	}
}

[System.Serializable]
public class TweenRotationObject : BaseTweenObject {
	public Vector3 tweenValue;
	private Vector3 _startValue;
	
	public TweenRotationObject() { 
		this.tweenType = TweenType.TweenRotation; 
	}
	
	public Vector3 startValue { 
		get { 
			return _startValue;
		} 
		set {
			this._startValue = value;
		} 
	}
}

[System.Serializable]
public class TweenAlphaObject : BaseTweenObject {
    public float tweenValue;
	private float _startValue;
	
	public TweenAlphaObject() { 
		this.tweenType = TweenType.TweenAlpha; 
	}
	
	public float startValue { 
		get { 
			return _startValue;
		} 
		set {
			this._startValue = value;
		} 
	}
}
