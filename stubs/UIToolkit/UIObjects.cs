// Replacement for the UIToolkit library's elements (UIObject, UISprite, UITouchableSprite, UISlice9, UIButton,
// UISlider): written from the game's calls. Positions are in UI pixels, origin at the top left, stored as (x, -y, z);
// smaller z is nearer. The positioning helpers place the element's box inside its parent's (or the whole UI).
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIObject
{
	internal UIToolkit toolkit;
	internal int order;
	Vector3 local;
	UIObject parent;
	public Vector3 localScale = Vector3.one;
	public Vector3 eulerAngles;
	public object userData;
	protected bool centered;
	protected float baseWidth, baseHeight;
	Color tint = Color.white;

	internal UIObject(UIToolkit toolkit)
	{
		this.toolkit = toolkit;
		toolkit.Add(this);
	}

	public virtual float width { get { return baseWidth; } }
	public virtual float height { get { return baseHeight; } }
	public virtual Color color { get { return tint; } set { tint = value; } }
	public virtual bool hidden { get; set; }

	public Vector3 localPosition { get { return local; } set { local = value; } }
	public Vector3 position
	{
		get
		{
			if (parent == null) return local;
			Vector3 p = parent.position, s = parent.worldScale;
			return new Vector3(p.x + local.x * s.x, p.y + local.y * s.y, p.z + local.z);
		}
		set
		{
			if (parent == null) { local = value; return; }
			Vector3 p = parent.position, s = parent.worldScale;
			local = new Vector3((value.x - p.x) / s.x, (value.y - p.y) / s.y, value.z - p.z);
		}
	}
	internal Vector3 worldScale { get { return parent == null ? localScale : new Vector3(parent.worldScale.x * localScale.x, parent.worldScale.y * localScale.y, 1); } }

	// the child keeps its place on screen
	public UIObject parentUIObject
	{
		get { return parent; }
		set { Vector3 world = position; parent = value; position = world; }
	}

	// pixels from the element's top left corner to its origin
	protected virtual Vector2 Origin { get { return centered ? new Vector2(width / 2, height / 2) : Vector2.zero; } }

	// the box on screen: left, top (y down), width, height
	public Rect ScreenRect
	{
		get
		{
			Vector3 p = position, s = worldScale;
			Vector2 o = Origin;
			return new Rect(p.x - o.x * s.x, -p.y - o.y * s.y, width * s.x, height * s.y);
		}
	}

	// ---- one-shot placement inside the parent: left and top of the box, y measured down
	void Place(float left, float top)
	{
		Vector2 o = Origin;
		local = new Vector3(left + o.x, -(top + o.y), local.z);
	}
	float ParentWidth { get { return parent == null ? Camera.main.pixelWidth : parent.width; } }
	float ParentHeight { get { return parent == null ? Camera.main.pixelHeight : parent.height; } }
	float CenterLeft { get { return (ParentWidth - width) / 2; } }
	float CenterTop { get { return (ParentHeight - height) / 2; } }

	public void positionCenter() { Place(CenterLeft, CenterTop); }
	public void positionFromCenter(float top, float left) { Place(CenterLeft + left * ParentWidth, CenterTop + top * ParentHeight); }
	public void positionFromTop(float top) { Place(CenterLeft, top * ParentHeight); }
	public void positionFromBottom(float bottom) { Place(CenterLeft, ParentHeight - height - bottom * ParentHeight); }
	public void positionFromLeft(float left) { Place(left * ParentWidth, CenterTop); }
	public void positionFromRight(float right) { Place(ParentWidth - width - right * ParentWidth, CenterTop); }
	public void positionFromTopLeft(float top, float left) { Place(left * ParentWidth, top * ParentHeight); }
	public void positionFromTopRight(float top, float right) { Place(ParentWidth - width - right * ParentWidth, top * ParentHeight); }
	public void positionFromBottomLeft(float bottom, float left) { Place(left * ParentWidth, ParentHeight - height - bottom * ParentHeight); }
	public void positionFromBottomRight(float bottom, float right) { Place(ParentWidth - width - right * ParentWidth, ParentHeight - height - bottom * ParentHeight); }
	public void pixelsFromTop(int top) { Place(CenterLeft, top); }
	public void pixelsFromBottom(int bottom) { Place(CenterLeft, ParentHeight - height - bottom); }
	public void pixelsFromLeft(int left) { Place(left, CenterTop); }
	public void pixelsFromRight(int right) { Place(ParentWidth - width - right, CenterTop); }
	public void pixelsFromTopLeft(int top, int left) { Place(left, top); }
	public void pixelsFromTopRight(int top, int right) { Place(ParentWidth - width - right, top); }
	public void pixelsFromCenter(int top, int left) { Place(CenterLeft + left, CenterTop + top); }

	// the origin moves to the centre, the element stays where it is
	public void centerize()
	{
		if (centered) return;
		local = new Vector3(local.x + width / 2 * localScale.x, local.y - height / 2 * localScale.y, local.z);
		centered = true;
	}

	// ---- tweens on game time; ease null is linear
	public UIAnimation alphaTo(float duration, float alpha, Func<float, float> ease = null, float delay = 0f)
	{
		return UIAnimator.Start(this, "alpha", duration, new Vector3(alpha, 0), ease, delay,
			() => new Vector3(color.a, 0), v => { Color c = color; color = new Color(c.r, c.g, c.b, v.x); });
	}
	public UIAnimation positionTo(float duration, Vector3 target, Func<float, float> ease = null, float delay = 0f)
	{
		return UIAnimator.Start(this, "position", duration, target, ease, delay,
			() => local, v => local = new Vector3(v.x, v.y, local.z));
	}
	public UIAnimation scaleTo(float duration, Vector3 target, Func<float, float> ease = null, float delay = 0f)
	{
		return UIAnimator.Start(this, "scale", duration, target, ease, delay, () => localScale, v => localScale = v);
	}
	public UIAnimation eulerAnglesTo(float duration, Vector3 target, Func<float, float> ease = null, float delay = 0f)
	{
		return UIAnimator.Start(this, "rotation", duration, target, ease, delay, () => eulerAngles, v => eulerAngles = v);
	}
}

public class UISprite : UIObject
{
	// frames of the UI atlas are this size until setSize
	internal const float FRAME_SIZE = 64;
	string image;

	internal UISprite(UIToolkit toolkit, string imageName, int xPos, int yPos) : base(toolkit)
	{
		image = imageName;
		baseWidth = baseHeight = FRAME_SIZE;
		localPosition = new Vector3(xPos, -yPos, 1);
	}

	public static UISprite create(UIToolkit toolkit, string imageName, int xPos, int yPos)
	{
		return new UISprite(toolkit, imageName, xPos, yPos);
	}

	// a centred element keeps its centre
	public virtual void setSize(float width, float height)
	{
		baseWidth = width;
		baseHeight = height;
	}

	// keeps the size and the colour
	public virtual void setSpriteImage(string imageName) { image = imageName; }
	public string getSpriteImageName() { return image; }
	public virtual string ShownImage { get { return image; } }
}

public abstract class UITouchableSprite : UISprite
{
	public bool disabled;
	public bool highlighted { get; protected set; }
	// shown while the finger is down
	string highlightedImage;

	internal UITouchableSprite(UIToolkit toolkit, string imageName, string highlightedImage, int xPos, int yPos) : base(toolkit, imageName, xPos, yPos)
	{
		this.highlightedImage = highlightedImage;
	}

	public override void setSpriteImage(string imageName)
	{
		if (highlightedImage == getSpriteImageName()) highlightedImage = imageName;
		base.setSpriteImage(imageName);
	}
	public override string ShownImage { get { return highlighted ? highlightedImage : base.ShownImage; } }

	// a point in UI pixels, origin at the top left
	public bool hitTest(Vector2 point)
	{
		if (disabled) return false;
		Rect r = ScreenRect;
		return point.x >= r.x && point.x <= r.x + r.width && point.y >= r.y && point.y <= r.y + r.height;
	}

	internal virtual void TouchDown(Vector2 point) { highlighted = true; }
	// false when the finger has slid off and the element lets it go
	internal virtual bool TouchMoved(Vector2 point) { return hitTest(point); }
	internal virtual void TouchUp(bool inside) { highlighted = false; }
}

// a button or panel drawn in nine slices with fixed borders
public class UISlice9 : UITouchableSprite
{
	public Action<UISlice9> onTouchDown;
	public Action<UISlice9> onTouchUp;
	// the centre follows the element's colour until it is set on its own
	Color? center;

	UISlice9(UIToolkit toolkit, string normalImage, string highlightedImage, int xPos, int yPos, int width, int height) : base(toolkit, normalImage, highlightedImage, xPos, yPos)
	{
		setSize(width, height);
	}

	public static UISlice9 create(UIToolkit toolkit, string normalImage, string highlightedImage, int xPos, int yPos, int width, int height, int marginTop, int marginRight, int marginBottom, int marginLeft)
	{
		return new UISlice9(toolkit, normalImage, highlightedImage, xPos, yPos, width, height);
	}

	// the centre slice only; its alpha follows the element's
	public void SetCenterColor(Color color) { center = color; }
	public Color CenterColor { get { Color c = center ?? color; return new Color(c.r, c.g, c.b, color.a); } }
	public override Color color
	{
		get { return base.color; }
		set
		{
			Color old = base.color;
			if (old.r != value.r || old.g != value.g || old.b != value.b) center = null;
			base.color = value;
		}
	}

	internal override void TouchDown(Vector2 point)
	{
		base.TouchDown(point);
		if (onTouchDown != null) onTouchDown(this);
	}
	internal override void TouchUp(bool inside)
	{
		base.TouchUp(inside);
		if (onTouchUp != null) onTouchUp(this);
	}
}

public class UIButton : UITouchableSprite
{
	public Action<UIButton> onTouchDown;
	public Action<UIButton> onTouchUpInside;

	UIButton(UIToolkit toolkit, string normalImage, string highlightedImage, int xPos, int yPos) : base(toolkit, normalImage, highlightedImage, xPos, yPos) { }

	public static UIButton create(UIToolkit toolkit, string normalImage, string highlightedImage, int xPos, int yPos)
	{
		return new UIButton(toolkit, normalImage, highlightedImage, xPos, yPos);
	}

	internal override void TouchDown(Vector2 point)
	{
		base.TouchDown(point);
		if (onTouchDown != null) onTouchDown(this);
	}
	internal override void TouchUp(bool inside)
	{
		base.TouchUp(inside);
		if (inside && onTouchUpInside != null) onTouchUpInside(this);
	}
}

public enum UISliderLayout { LeftToRight }

// a track with a knob on it; value 0 at the left, 1 at the right
public class UISlider : UITouchableSprite
{
	public Action<UISlider, float> onChange;
	public bool continuous;
	public bool allowTouchContinueWhenMovedOff;
	readonly UISprite knob;
	float sliderValue;

	UISlider(UIToolkit toolkit, string knobImage, string trackImage, int xPos, int yPos, int depth) : base(toolkit, trackImage, trackImage, xPos, yPos)
	{
		localPosition = new Vector3(xPos, -yPos, depth);
		knob = new UISprite(toolkit, knobImage, 0, 0);
		knob.parentUIObject = this;
		knob.localPosition = new Vector3(0, 0, -1);
		updateSliderKnobConstraints();
	}

	public static UISlider create(UIToolkit toolkit, string knobImage, string trackImage, int xPos, int yPos, UISliderLayout layout, int depth, bool knobInFront)
	{
		return new UISlider(toolkit, knobImage, trackImage, xPos, yPos, depth);
	}

	public UISprite GetKnob() { return knob; }

	public float value
	{
		get { return sliderValue; }
		set { sliderValue = Mathf.Clamp01(value); updateSliderKnobConstraints(); }
	}

	// the knob centred on the value's point of the track
	public void updateSliderKnobConstraints()
	{
		knob.localPosition = new Vector3(sliderValue * width - knob.width / 2, -(height - knob.height) / 2, knob.localPosition.z);
	}

	float ValueAt(Vector2 point)
	{
		Rect r = ScreenRect;
		return Mathf.Clamp01((point.x - r.x) / r.width);
	}
	void Slide(Vector2 point, bool report)
	{
		value = ValueAt(point);
		if (report && onChange != null) onChange(this, sliderValue);
	}

	internal override void TouchDown(Vector2 point)
	{
		base.TouchDown(point);
		Slide(point, continuous);
	}
	internal override bool TouchMoved(Vector2 point)
	{
		bool tracking = hitTest(point) || allowTouchContinueWhenMovedOff;
		if (tracking) Slide(point, continuous);
		return tracking;
	}
	internal override void TouchUp(bool inside)
	{
		base.TouchUp(inside);
		if (onChange != null) onChange(this, sliderValue);
	}
}
