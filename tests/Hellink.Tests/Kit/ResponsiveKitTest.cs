/*
 * Checks layout helpers against screen changes: a safe-area margin, a ratio sizer and a
 * scaler-match tweaker on one canvas, a window that holds its shape when resized, and content that
 * scales to fit its parent. Each test builds a small hierarchy and wakes components with preset
 * fields. It then changes the screen or safe area, runs frames, and reads back anchors, sizes,
 * scales or the window size.
 */
using Misalia.UIResponsiveKit;
using Misalia.UIResponsiveKit.Tweakers;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

namespace Hellink.Tests.Kit
{
	public class ResponsiveKitTest : KitTest
	{
		[Fact]
		public void SafeAreaChangeMovesTheMarginsAndTunesSizeAndScalerMatch()
		{
			new GameObject("SafeAreaManager").AddComponent<SafeAreaManager>();
			GameObject canvas = Ui("Canvas");
			canvas.AddComponent<Canvas>();
			CanvasScaler scaler = canvas.AddComponent<CanvasScaler>();
			Wake<ScalerMatchTweaker>(canvas, ("canvasScaler", scaler));
			RectTransform panel = (RectTransform)Ui("Panel", canvas).transform;
			panel.anchorMin = Vector2.zero;
			panel.anchorMax = Vector2.one;
			Wake<SafeAreaMargin>(panel.gameObject, ("topAnchor", SafeAreaMargin.VerticalMargin.MoveWithTopMargin),
				("bottomAnchor", SafeAreaMargin.VerticalMargin.MoveWithBottomMargin),
				("leftAnchor", SafeAreaMargin.HorizontalMargin.MoveWithLeftMargin),
				("rightAnchor", SafeAreaMargin.HorizontalMargin.MoveWithRightMargin));
			RectTransform bar = (RectTransform)Ui("Bar", panel.gameObject).transform;
			// The ratio sizer has already turned the default height of 100 into 200 on waking,
			// before any safe-area change.
			Wake<RatioToSizeTweaker>(bar.gameObject, ("rectTransform", bar), ("defaultSize", new Vector2(50, 100)));
			Assert.Equal(new Vector2(50, 200), bar.sizeDelta);
			Assert.Equal(1f, scaler.matchWidthOrHeight);

			Engine.SetSafeArea(new Rect(192, 108, 1152, 864));
			Frames(2);

			// The expected anchors are the safe rectangle's edges as fractions of the screen: 0.1
			// from the left and bottom, 0.7 at the right and 0.9 at the top.
			Assert.Equal(new Vector2(0.1f, 0.1f), panel.anchorMin);
			Assert.Equal(new Vector2(0.7f, 0.9f), panel.anchorMax);
			Assert.Equal(172.65f, bar.sizeDelta.y, 2);
			Assert.Equal(0.8632f, scaler.matchWidthOrHeight, 3);
		}

		[Fact]
		public void WindowKeepsItsRatioWhenResized()
		{
			Screen.SetResolution(800, 600, false);
			Frames();
			new GameObject("Window").AddComponent<AutoWindowResize>();
			Frames();
			// Every expected size keeps the width near 0.56 of the height, such as 281 by 500,
			// whatever size was asked for.
			Assert.Equal((516, 918), (Screen.width, Screen.height));

			Screen.SetResolution(516, 500, false);
			Frames(10);
			Assert.Equal((281, 500), (Screen.width, Screen.height));

			Screen.SetResolution(700, 500, false);
			Frames(10);
			Assert.Equal((607, 1079), (Screen.width, Screen.height));
		}

		[Fact]
		public void ContentScalesToFitItsFrameWhenTheScreenChanges()
		{
			GameObject canvas = Ui("Canvas");
			canvas.AddComponent<Canvas>();
			RectTransform frame = (RectTransform)Ui("Frame", canvas).transform;
			frame.anchorMin = Vector2.zero;
			frame.anchorMax = Vector2.one;
			frame.sizeDelta = Vector2.zero;
			GameObject content = Ui("Content", frame.gameObject);
			content.AddComponent<ScaleFitToParent>();
			frame.gameObject.AddComponent<RectTransformSpy>();
			Assert.Equal(10.8f, content.transform.localScale.x, 3);

			Screen.SetResolution(800, 1000, false);
			Frames();
			Assert.Equal(8f, content.transform.localScale.x, 3);

			((RectTransform)content.transform).sizeDelta = new Vector2(400, 100);
			// The scale is the smaller of the frame-to-content ratios. In the 800 by 1000 frame,
			// 800/400 = 2 beats 1000/100 = 10, and in the 200 by 100 box, 200/400 = 0.5 beats
			// 100/100 = 1.
			Assert.Equal(2f, content.transform.localScale.x, 3);

			RectTransform box = (RectTransform)Ui("Box", canvas).transform;
			box.sizeDelta = new Vector2(200, 100);
			// Reparenting alone, with no frame run, already updates the scale.
			content.transform.SetParent(box, false);
			Assert.Equal(0.5f, content.transform.localScale.x, 3);
		}
	}
}
