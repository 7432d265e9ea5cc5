/*
 * Checks two in-game displays on their own: the connection distance text, on a scene built by hand
 * with only a main camera and the two components it needs, and toasts, on the full start. Elements
 * are found by toolkit name and exact text, and the engine is stepped to watch their fade and how
 * long they show.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class UITests
{
	/// <summary>
	/// Single throws unless exactly one text element in the toolkit has this text.
	/// </summary>
	static UITextInstance TextOn(string toolkit, string text)
	{
		return UI.GetToolkitWithName(toolkit).Elements.OfType<UITextInstance>().Single(t => t.text == text);
	}

	[Fact]
	public void The_connection_distance_fades_to_half_while_over_the_maximum()
	{
		Game.NewData();
		// The camera must be tagged MainCamera before the components are added.
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		new GameObject("In Game Toolkit").AddComponent<UIToolkit>();
		new GameObject("Connection Distance").AddComponent<ConnectionDistanceUI>();

		ConnectionDistanceUI.SetMaxDistance(100);
		ConnectionDistanceUI.SetDistance(120);
		Assert.True(ConnectionDistanceUI.IsOverConnected());
		UITextInstance text = TextOn("In Game Toolkit", "Distance::120/100");
		Assert.Equal(1f, text.color.a);
		// A distance over the maximum fades the text from full alpha down to half over less than
		// 0.4 seconds. Back under the maximum, it returns to full within 0.3 seconds.
		Player.Step(0.1f);
		Assert.InRange(text.color.a, 0.6f, 0.95f);
		Player.Step(0.3f);
		Assert.Equal(0.5f, text.color.a);

		ConnectionDistanceUI.SetDistance(80);
		Assert.False(ConnectionDistanceUI.IsOverConnected());
		Player.Step(0.3f);
		Assert.Equal("Distance::80/100", text.text);
		Assert.Equal(1f, text.color.a);
	}

	[Fact]
	public void A_toast_shows_once_for_its_seconds()
	{
		Game.Start();
		ToastUI.AddToast("Hello there.", "greeting", 2f, ToastUI.ToastPosition.Top, ToastUI.ToastImpact.Normal);
		// The second toast has the same key as the first, which is still showing, so its text is
		// never added.
		ToastUI.AddToast("Hello again.", "greeting", 2f, ToastUI.ToastPosition.Top, ToastUI.ToastImpact.Normal);
		Player.Step(0.5f);
		UITextInstance text = TextOn("Toast Toolkit", "Hello there.");
		Assert.False(text.hidden);
		Assert.Equal(1f, text.color.a);
		Assert.DoesNotContain(UI.GetToolkitWithName("Toast Toolkit").Elements.OfType<UITextInstance>(), t => t.text == "Hello again.");

		// Two seconds after the toast appeared, two and a half after it was added, it is hidden.
		Player.Step(2f);
		Assert.True(text.hidden);
	}
}
