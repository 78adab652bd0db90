/*
 * Tests the small UI widgets by spawning each one from a test prefab, setting inputs, and checking
 * its positions, sizes, texts and visibility. All tests share one scene and temp folder through
 * Spawn, so the assembly attribute runs them one at a time. Every expected number assumes the test
 * fonts measure 10 units per small letter and 20 per big one.
 */
using System.IO;
using UISystem;
using UISystem.Lobby;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>
	/// The layout and visibility rules of the small widgets, through their own code on prefabs
	/// built as the engine would.
	/// </summary>
	public class WidgetTests
	{
		/// <summary>
		/// Clears the temp folder, instantiates the prefab from Resources/Test, and advances the
		/// host by 0.1 seconds before returning the requested component.
		/// </summary>
		static T Spawn<T>(string prefab) where T : Component
		{
			FirstScene.Clear(Path.Combine(Path.GetTempPath(), "game-tests"));
			var go = (GameObject)Object.Instantiate(Resources.Load("Test/" + prefab));
			UIHost.Run(0.1f);
			return go.GetComponent<T>();
		}

		/// <summary>
		/// Reads only the local x, since every layout rule checked here is horizontal.
		/// </summary>
		static float X(Component c)
		{
			return c.transform.localPosition.x;
		}

		[Fact]
		public void WidgetWithLabel_PutsTheIconAfterTheTextAndCentresThePair()
		{
			var w = Spawn<uWidgetWithLabel>("WidgetWithLabel");
			w.text_ = "abcde"; // 5 letters at size 20: 50 wide

			// 50 of text plus a gap of 10 puts the icon at 60. Its 20 width gives a total of 80,
			// and half of 80 shifted left centres the pair at -40.
			Assert.Equal(60f, X(w.widget_));
			Assert.Equal(80f, w.maxSize_);
			Assert.Equal(-40f, X(w));

			w.text_ = "abc"; // a second layout must not stack on the first
			Assert.Equal(40f, X(w.widget_));
			Assert.Equal(-30f, X(w));

			// With the icon hidden, the 30 of text alone is centred to -15. The test expects
			// maxSize_ to keep its previous 60.
			w.widget_.gameObject.SetActive(false);
			w.Set();
			Assert.Equal(-15f, X(w));
			Assert.Equal(60f, w.maxSize_);
		}

		[Fact]
		public void BoldLabel_SplitsTheLetterAndLaysTheLabelsSideBySide()
		{
			var b = Spawn<uBoldLabel>("BoldLabel");
			var big = b.transform.Find("Big").GetComponent<UILabel>();
			var small = b.transform.Find("Small").GetComponent<UILabel>();

			b.Set(uBoldLabel.eBoldPos.Front, uBoldLabel.eBoldType.Big, "Race", 4);
			Assert.Equal("R", b.bigText_);
			Assert.Equal("ace", b.smallText_);
			Assert.Equal(0f, X(big));
			Assert.Equal(24f, X(small)); // big "R" is 20 wide, plus the space
			// The small text "ace" is 30 wide, so it ends at 24 + 30 = 54.
			Assert.Equal(54f, b.endPosX_);
			Assert.Equal(UILabel.Overflow.ShrinkContent, big.overflowMethod);

			// At the end position the order flips: "Rac" is 30 wide plus the space of 4, which
			// puts the big "e" at 34.
			b.Set(uBoldLabel.eBoldPos.End, uBoldLabel.eBoldType.Big, "Race", 4);
			Assert.Equal("e", b.bigText_);
			Assert.Equal("Rac", b.smallText_);
			Assert.Equal(0f, X(small));
			Assert.Equal(34f, X(big));

			// A one-letter text leaves the small part empty, and endPosX_ is still expected to be
			// 54.
			b.Set(uBoldLabel.eBoldPos.Front, uBoldLabel.eBoldType.Big, "R", 4);
			Assert.Equal("R", b.bigText_);
			Assert.Equal("", b.smallText_);
			Assert.Equal(54f, b.endPosX_);

			// Centring shifts the widget left by half of endPosX_: 54 / 2 = 27.
			b.SetAlignCenter();
			Assert.Equal(-27f, X(b));
		}

		[Fact]
		public void IconNumberBox_HidesBelowOneAndWidensForTwoDigits()
		{
			var box = Spawn<uIconNumberBox>("IconNumberBox");
			var sprite = box.transform.Find("Box").GetComponent<UISprite>();
			var label = box.transform.Find("Box/Value");

			// Any value below one hides the whole box instead of showing 0.
			box.Set(0);
			Assert.False(box.gameObject.activeSelf);

			box.Set(12);
			Assert.True(box.gameObject.activeSelf);
			Assert.Equal("12", label.GetComponent<UILabel>().text);
			// The width is 10 per digit plus 10, and the label sits at half the width: two digits
			// give 30 and 15, one digit gives 20 and 10.
			Assert.Equal(30, sprite.width);
			Assert.Equal(15f, label.localPosition.x);

			box.Set(3);
			Assert.Equal(20, sprite.width);
			Assert.Equal(10f, label.localPosition.x);
		}

		[Fact]
		public void SliderThumb_FollowsTheValueAndShowsARoundedPercentage()
		{
			var thumb = Spawn<uSliderThumb>("SliderThumb");
			thumb.transform.Find("Slider").GetComponent<UISlider>().value = 0.456f;

			thumb.ChangeValue();
			// The thumb moves to 0.456 × 200 = 91.2, and the label rounds 45.6 up to "46".
			Assert.Equal(91.2f, X(thumb), 3);
			Assert.Equal("46", thumb.transform.Find("Value").GetComponent<UILabel>().text);
		}

		[Fact]
		public void Arrows_HideAtTheEndsAndTurnWithTheScrollDirection()
		{
			var dual = Spawn<uArrow_Dual>("Arrows");
			var arrow = dual.GetComponent<uArrow>();
			var bar = dual.transform.Find("Bar").GetComponent<UIScrollBar>();
			var min = dual.transform.Find("Min").gameObject;
			var max = dual.transform.Find("Max").gameObject;
			var pointer = dual.transform.Find("Arrow");

			bar.value = 1f;
			dual.SetArrow();
			Assert.False(max.activeSelf);
			Assert.True(min.activeSelf);

			// At 0 both end markers are expected hidden, unlike at 1, where only max hides.
			bar.value = 0f;
			dual.SetArrow();
			Assert.False(min.activeSelf);
			Assert.False(max.activeSelf);

			bar.value = 0.5f;
			dual.SetArrow();
			Assert.True(min.activeSelf && max.activeSelf);

			// The pointer direction comes from comparing the new bar value with the previous one.
			// Here the value went from 0 to 0.5.
			arrow.SetArrow();
			Assert.Equal(90f, pointer.localEulerAngles.z, 3); // rising from 0: pointing down
			bar.value = 0.4f;
			arrow.SetArrow();
			Assert.Equal(270f, pointer.localEulerAngles.z, 3); // falling: pointing up
			// A change of only 0.0002 is expected to be too small to turn the pointer.
			bar.value = 0.4002f;
			arrow.SetArrow();
			Assert.Equal(270f, pointer.localEulerAngles.z, 3); // inside the dead zone: unchanged

			bar.barSize = 1f; // nothing to scroll
			arrow.SetArrow();
			Assert.False(pointer.gameObject.activeSelf);
		}

		[Fact]
		public void LoadingDot_LightsOneMoreDotEachSecondThenStartsOver()
		{
			var dots = Spawn<uLoadingDot>("LoadingDot").transform;
			int Lit()
			{
				var n = 0;
				for (var i = 0; i < 4; ++i) {
					n += dots.Find("Dot" + i).gameObject.activeSelf ? 1 : 0;
				}
				return n;
			}

			Assert.Equal(0, Lit());
			// Spawn has already advanced 0.1 seconds, so each whole-second step crosses exactly
			// one boundary.
			UIHost.Run(1f);
			Assert.Equal(1, Lit());
			UIHost.Run(3f);
			Assert.Equal(4, Lit());
			// After four dots are lit, the next second turns them all off rather than lighting a
			// fifth.
			UIHost.Run(1f);
			Assert.Equal(0, Lit());
		}
	}
}
