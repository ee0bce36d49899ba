/*
 * Shows a text asset in a GUI window as a scrolling label whose vertical offset, scrollVector, is
 * worked out in Update from touch drags, coasting, optional auto-scroll and springy margins. OnGUI
 * and CreateWindow then read that offset to place the text and a scroll indicator. Start must run
 * before the first Update or OnGUI, since it loads the text and sets the scroll range from 0 down
 * to -maxScrollSize.
 */
using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode()]
public class StartSkrollin : MonoBehaviour
{
	public GUISkin gSkin;
	public GUIStyle WindowGuiStyle;
	public TextAsset introTextAsset;
	public TextAsset textAssetToDisplay;
	private string introText = null;
	private string textToDisplay = null;
	private string windowText = null;
	public Texture2D iconVector;
	public Texture2D backGroundTexture;
	public bool useBackgroundTexture = true;
	public Rect backgroundWindowRect = new Rect(0, 0, 480, 320);
	public float marginSpringiness = 0;
	public float touchSpeed = 0;
	public float coastSpeed = 0;
	public bool autoScrollText = true;
	public float autoScrollTextSpeed = 0.5f;
	public float scrollMargin = 0;
	public float scrollVector = 0;
	private float scrollMin = 0;
	private float scrollMax = 0;
	private float resistance = 0;
	private float marginPressure = 0;
	private float deltaY = 0;
	private float startTime = 0;
	private bool hazSkrollin = false;
	private bool izSkrollin = false;
	private float startingScrollPoint = 0;
	public float maxScrollSize = 0;
	public float textMarging = 0;
	public Rect textWindowRect;
	private Rect createdWindow = new Rect(0, 0, 0, 0);
	private Rect windowRect = new Rect(0, 0, 0, 0);

	public virtual void Awake()
	{
		deltaY = 0;
		hazSkrollin = false;
	}

	public virtual void Start()
	{
		textToDisplay = this.textAssetToDisplay.text;
		hazSkrollin = true;
		// startingScrollPoint stays 0, so scrollMax and the starting offset are 0 and scrolling
		// runs toward negative values.
		scrollMax = startingScrollPoint;
		scrollVector = startingScrollPoint;
		scrollMin = maxScrollSize;
		windowText = textToDisplay;
		windowRect = textWindowRect;
		// All of textWindowRect is replaced: on a 480 by 320 screen the window is 470.4 by 262.4
		// at (10, 90).
		windowRect.width = UnityEngine.Screen.width * 0.98f;
		windowRect.height = UnityEngine.Screen.height * 0.82f;
		windowRect.x = 10;
		windowRect.y = 90;
	}

	public virtual void SetWindowText(string newText)
	{
		windowText = newText;
	}

	public virtual void OnGUI()
	{
		if (gSkin)
		{
			GUI.skin = gSkin;
		}
		else
		{
			UnityEngine.Debug.Log("StartMenuGUI: GUI Skin object is missing!");
		}
		if (this.useBackgroundTexture)
		{
			GUI.DrawTexture(backgroundWindowRect, backGroundTexture);
		}
		GUIStyle scrollIndicatorGUIStyle = new GUIStyle();
		createdWindow = GUI.Window(0, windowRect, new GUI.WindowFunction(CreateWindow), string.Empty);
		if (izSkrollin)
		{
			scrollIndicatorGUIStyle.normal.background = iconVector;
			// Maps scrollVector from 0 to -scrollMin onto the track from the window top to height
			// minus 25. With scrollMin 1000 and height 262.4, an offset of -500 puts the indicator
			// about 118.7 below the top.
			Vector2 newPosition = new Vector2(windowRect.x + windowRect.width - 13, windowRect.y - this.scrollVector / (this.scrollMin / (windowRect.height - 25)));
			if (!(newPosition.y >= scrollMax + windowRect.y))
			{
				newPosition.y = scrollMax + windowRect.y;
			}
			if (!(newPosition.y <= windowRect.y + windowRect.height - 25))
			{
				newPosition.y = windowRect.y + windowRect.height - 25;
			}
			GUI.Button(new Rect(newPosition.x, newPosition.y, 12, 25), string.Empty, scrollIndicatorGUIStyle);
		}
	}

	public virtual void CreateWindow(int windowID)
	{
		// The label is as tall as scrollMin and starts at scrollVector, so a more negative offset
		// moves the text up.
		GUI.Label(new Rect(textMarging, scrollVector, windowRect.width - textMarging * 2, scrollMin), windowText, WindowGuiStyle);
	}

	public virtual void Update()
	{
		if (hazSkrollin)
		{
			float lastVector = this.scrollVector;
			this.resistance = 1f;
			this.marginPressure = 0;
			if (!(this.scrollVector < scrollMax))
			{
				// Past an edge, resistance falls from 1 to 0 over scrollMargin and marginPressure
				// pulls back. With scrollMargin 50 and the offset 25 past 0, resistance is 0.5,
				// and springiness 100 at 0.02 s gives -1 per frame.
				this.resistance = UnityEngine.Mathf.Lerp(1f, 0, UnityEngine.Mathf.Abs((UnityEngine.Mathf.Abs(this.scrollVector) - scrollMax) / this.scrollMargin));
				this.marginPressure = -((1f - this.resistance) * this.marginSpringiness * UnityEngine.Time.deltaTime);
			}
			if (!(this.scrollVector > -this.scrollMin))
			{
				this.resistance = UnityEngine.Mathf.Lerp(1f, 0, UnityEngine.Mathf.Abs((UnityEngine.Mathf.Abs(this.scrollVector) - this.scrollMin) / this.scrollMargin));
				this.marginPressure = (1f - this.resistance) * this.marginSpringiness * UnityEngine.Time.deltaTime;
			}
			if (UnityEngine.Input.touchCount > 0)
			{
				Touch thumbTouch = UnityEngine.Input.GetTouch(0);
				// Only the first touch counts, and only while it moves inside the window.
				if (IsThumbInsideBounds(thumbTouch.position, windowRect) && thumbTouch.phase == TouchPhase.Moved)
				{
					float deltaTouchY = thumbTouch.deltaPosition.y;
					this.deltaY = deltaTouchY * this.touchSpeed * this.resistance;
					this.scrollVector = UnityEngine.Mathf.Clamp(this.scrollVector + this.deltaY, -(this.scrollMin + this.scrollMargin), scrollMax + this.scrollMargin);
					this.startTime = UnityEngine.Time.time;
				}
			}
			if (UnityEngine.Input.touchCount < 1)
			{
				// Coasting decays toward 0 and stops once the time since the last drag, multiplied
				// by coastSpeed, reaches 1. marginPressure is added after the clamp, so it can
				// push slightly beyond the range.
				this.deltaY = UnityEngine.Mathf.Lerp(this.deltaY, 0, (UnityEngine.Time.time - this.startTime) * this.coastSpeed) * this.resistance;
				this.scrollVector = UnityEngine.Mathf.Clamp(this.scrollVector + this.deltaY, -(this.scrollMin + this.scrollMargin), scrollMax + this.scrollMargin) + this.marginPressure;
				if (autoScrollText)
				{
					this.deltaY = this.deltaY - this.autoScrollTextSpeed * UnityEngine.Time.deltaTime;
					this.scrollVector = UnityEngine.Mathf.Clamp(this.scrollVector + this.deltaY, -(this.scrollMin + this.scrollMargin), scrollMax + this.scrollMargin);
					// Resetting startTime each frame keeps the coast fraction near one frame's
					// worth while auto-scroll runs.
					this.startTime = UnityEngine.Time.time;
				}
			}
			// The indicator shows while touching or while the offset moved more than 0.01 this
			// frame.
			if (UnityEngine.Input.touchCount > 0 || !(UnityEngine.Mathf.Abs(lastVector - this.scrollVector) <= 0.01f))
			{
				izSkrollin = true;
			}
			else
			{
				izSkrollin = false;
			}
		}
	}

	public virtual bool IsThumbInsideBounds(Vector2 touchPosition, Rect rectBounds)
	{
		return rectBounds.Contains(touchPosition);
	}

	public virtual void Main()
	{
	}
}
