using System;
using MyData.Data;
using Revolt3;
using UISystem;
using UISystem.Shop;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
	public class ShopTests
	{
		readonly ITestOutputHelper out_;
		public ShopTests(ITestOutputHelper o) { out_ = o; }

		void Dump()
		{
			var wrap = Scene.Find("Page_Package/Scroll/Wrap").transform;
			var panel = Scene.Find("Page_Package/Scroll").GetComponent<UIPanel>();
			out_.WriteLine("panel " + panel.transform.localPosition + " clip " + panel.clipOffset + " region " + panel.baseClipRegion);
			for (int i = 0; i < wrap.childCount; i++) { var c = wrap.GetChild(i); out_.WriteLine(c.name + " " + c.localPosition + " " + c.gameObject.activeSelf + " idx " + c.GetComponent<uPackageItem>().index_); }
			var ind = Scene.Find("Page_Package/PageIndicator").transform;
			for (int i = 0; i < ind.childCount; i++) { var c = ind.GetChild(i); out_.WriteLine(c.name + " " + c.gameObject.activeSelf + " " + c.GetComponent<UISprite>().color + " " + c.GetComponent<UISprite>().spriteName); }
		}

		[Fact]
		public void Debug_Carousel()
		{
			using (var scene = new Scene()) {
				scene.ToLobby();
				Scene.Tap("Btn_OK");
				Scene.Tap("Btn_Close");
				Scene.Tap("Btn_Shop", 1f);
				Scene.Tap("Tab_Package", 1f);
				Dump();
				UIHost.Drag(Scene.Find("Package_1/Btn_View"), new Vector2(-500, 0)); UIHost.Run(0.5f);
				Dump();
				UIHost.Drag(Scene.Find("Package_1/Btn_View"), new Vector2(-500, 0)); UIHost.Run(0.5f);
				Dump();
				foreach (var e in EngineHost.Exceptions) out_.WriteLine(e.ToString());
			}
		}
	}
}
