/*
 * Drives the "time" scene through typed clicks and waits, then checks the clock quiz by reading
 * the hand rotations and the three choice labels, and by searching the captured log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class QuizTests : Play
{
	static float Angle (string hand) { return Find<UISprite>(hand).transform.localRotation.eulerAngles.z; }

	/// <summary>The time the hour and minute hands show, as the labels write it.</summary>
	static string Shown ()
	{
		// Turns the hand angles into label text, e.g. minute hand at 180 gives (360-180)%360/6 =
		// 30; the %360 makes a hand at 0 read 0, not 60.
		return (360 - Angle("hour_hand")) / 30 + ":" + (360 - Angle("minute_hand")) % 360 / 6;
	}

	static string[] Choices ()
	{
		return new[] { "bt_choice01", "bt_choice02", "bt_choice03" }.Select(bt => Find<UILabel>(bt).text).ToArray();
	}

	[Fact]
	public void EachQuestionOffersThreeHoursAndTheHandsKeepItsTime ()
	{
		Scenes.Start("time");
		for (int i = 0; i < 200; i++)
		{
			Type("click bt_ClickMe", "wait 1");
			string[] choices = Choices();
			int[] hours = choices.Select(c => int.Parse(c.Split(':')[0])).ToArray();
			Assert.Equal(3, hours.Distinct().Count());
			Assert.All(hours, h => Assert.InRange(h, 1, 12));
			// The choices differ only in their hour, so all three share one minute part.
			Assert.Single(choices.Select(c => c.Split(':')[1]).Distinct());
			Assert.Single(choices, c => c == Shown());
		}
	}

	[Fact]
	public void AnswerIsJudgedAndANewQuestionComesHalfASecondLater ()
	{
		Scenes.Start("time");
		Type("click bt_ClickMe");
		string right = Shown();
		string[] choices = Choices();
		int r = System.Array.IndexOf(choices, right);
		// Clicks the right answer, then the next button cyclically (r=2 gives bt_choice01) as a
		// wrong one.
		Type("click bt_choice0" + (r + 1), "click bt_choice0" + ((r + 1) % 3 + 1), "wait 0.4");
		Assert.Contains("Right!!! " + right, Log);
		Assert.Contains("Wrong!!! " + choices[(r + 1) % 3], Log);
		// The new question must not come within 0.4 seconds but must by 0.5, seen through
		// "randomH" in the log.
		Assert.DoesNotContain("randomH", Log);
		Type("wait 0.1");
		Assert.Contains("randomH", Log);
		Assert.Single(Choices(), c => c == Shown());
	}
}
