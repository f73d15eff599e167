// Stand-in for NGUI, the game's menu library: widgets, labels, sprites, buttons, grids, panels,
// position tweens and the UI camera. Nothing is drawn; the host presses buttons directly.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int width = 100;
	public int height = 100;
	public Color color = Color.white;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;

	// Takes the sprite's own size.
	public void MakePixelPerfect()
	{
		width = sprite2D.texture.width;
		height = sprite2D.texture.height;
	}
}

public class UIPanel : MonoBehaviour
{
	public float width;
}

// The scene wires each button's click handlers; a disabled button ignores the click.
public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
	public List<System.Action> onClick = new List<System.Action>();

	public void Click()
	{
		if( true == isEnabled)
		{
			onClick.ForEach( ( x) => x());
		}
	}
}

// Lays its children out in rows of maxPerLine when repositionNow is set.
public class UIGrid : MonoBehaviour
{
	public bool repositionNow;
	public int maxPerLine = 5;
	public float cellWidth = 100;
	public float cellHeight = 100;

	void Update()
	{
		if( true == repositionNow)
		{
			repositionNow = false;
			for( int i = 0; i < transform.childCount; ++i)
			{
				transform.GetChild( i).localPosition = new Vector3( ( i % maxPerLine) * cellWidth, -( i / maxPerLine) * cellHeight);
			}
		}
	}
}

public abstract class UITweener : MonoBehaviour
{
	public abstract void Toggle();
}

// Toggle sends the object to the other end of the tween at once.
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public override void Toggle()
	{
		transform.localPosition = ( transform.localPosition == to) ? from : to;
	}
}

public class UICamera : MonoBehaviour
{
	public static Camera currentCamera;

	// Buttons are pressed by the host, never through the play area's touches.
	public static bool Raycast( Vector3 screenPosition, out RaycastHit hit)
	{
		hit = new RaycastHit();
		return false;
	}
}

public static class NGUIMath
{
	// The widget's corners as seen from relativeTo.
	public static Bounds CalculateRelativeWidgetBounds( Transform relativeTo, Transform content)
	{
		var widget = content.GetComponent<UIWidget>();
		float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
		for( int i = 0; i < 4; ++i)
		{
			var corner = new Vector3( ( i < 2 ? 0.5f : -0.5f) * widget.width, ( i % 2 == 0 ? 0.5f : -0.5f) * widget.height);
			Vector3 seen = relativeTo.InverseTransformPoint( content.TransformPoint( corner));
			minX = System.Math.Min( minX, seen.x);
			maxX = System.Math.Max( maxX, seen.x);
			minY = System.Math.Min( minY, seen.y);
			maxY = System.Math.Max( maxY, seen.y);
		}
		return new Bounds( new Vector3( ( minX + maxX) / 2, ( minY + maxY) / 2), new Vector3( maxX - minX, maxY - minY));
	}
}
