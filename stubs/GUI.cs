// Stand-in for the game engine's immediate-mode GUI (GUI, GUISkin, Texture, Event): nothing is drawn;
// OnGUI runs for a layout pass and a repaint pass each frame, each call of the repaint pass is kept in
// a list, and a button answers true when the host's tap is on it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// A blank placeholder for art, named after the field that holds it.
	public class Texture : Object
	{
	}

	public class GUISkin : Object
	{
	}

	public enum EventType
	{
		Layout,
		Repaint
	}

	public class Event
	{
		// [set by the host] the pass that OnGUI runs for
		public static Event current = new Event();

		public EventType type = EventType.Repaint;
	}

	public static class GUI
	{
		public static GUISkin skin;

		// [for the host] what this frame drew: kind, place, style and texture name
		public static List<(string kind, Rect rect, string style, string texture)> drawn = new List<(string kind, Rect rect, string style, string texture)>();

		// [set by the host] this frame's tap, "STYLE#N": the Nth button of that style
		public static string tap;

		public static void Box(Rect position, string text, string style)
		{
			Draw("Box", position, null, style);
		}

		public static void Box(Rect position, Texture image, string style)
		{
			Draw("Box", position, image, style);
		}

		public static void Label(Rect position, string text, string style)
		{
			Draw("Label", position, null, style);
		}

		public static void Label(Rect position, Texture image, string style)
		{
			Draw("Label", position, image, style);
		}

		public static bool Button(Rect position, string text, string style)
		{
			return Draw("Button", position, null, style);
		}

		public static bool Button(Rect position, Texture image, string style)
		{
			return Draw("Button", position, image, style);
		}

		private static bool Draw(string kind, Rect position, Texture image, string style)
		{
			if (Event.current.type != EventType.Repaint)
				return false;
			drawn.Add((kind, position, style, image == null ? null : image.name));
			if (kind != "Button" || tap != style + "#" + drawn.Count(d => d.kind == "Button" && d.style == style))
				return false;
			tap = null;
			return true;
		}
	}
}
