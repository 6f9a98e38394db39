// The host's part: the intro screen (build index 0), with the publisher's list of promoted games
// scrolling over the progress of the home menu's loading.
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Builds the intro level under one UIRoot on layer 5, giving MagmaIntroScreen its scroll view,
	/// grid, list-item template, slider and progress label.
	/// </summary>
	public static class IntroScene
	{
		public static void Build()
		{
			Scenes.Plugin();
			GameObject root = Scenes.Obj("MagmaIntroScreen");
			// Set before any child is made, since Scenes.Obj copies the parent's layer only when a
			// child is created.
			root.layer = 5;
			root.AddComponent<UIRoot>();
			MagmaIntroScreen intro = root.AddComponent<MagmaIntroScreen>();
			intro.PackageName = WebScenes.PackageName;
			Scenes.Camera("Camera", root, Vector3.zero);

			intro.uiScrollView = Scenes.Obj("ScrollView", root);
			intro.uiScrollView.AddComponent<UIPanel>();
			intro.uiScrollView.AddComponent<UIDraggablePanel>();
			intro.wrapContent = Scenes.Obj("Grid", intro.uiScrollView);
			// Grid cells are 160 wide, so list items are laid out 160 apart.
			intro.wrapContent.AddComponent<UIGrid>().cellWidth = 160;

			// A null parent leaves the template at the top level on layer 0; the empty text still
			// makes the Label child that the Find call needs.
			GameObject item = Scenes.Button(null, "button", "");
			IntroScreenButton button = item.AddComponent<IntroScreenButton>();
			button.introScreenButtonType = IntroScreenButton.IntroScreenButtonType.ListItem;
			button.label = item.transform.Find("Label").GetComponent<UILabel>();
			button.texture = Scenes.Obj("Icon", item).AddComponent<UITexture>();
			intro.prefabButtonForList = Player.Prefab(item);

			intro.uiSlider = Scenes.Obj("Slider", root).AddComponent<UISlider>();
			intro.labelProgress = Scenes.Label(root, "LabelProgress", "0%");
			Scenes.Button(root, "ButtonPlayNow", "Play Now").AddComponent<IntroScreenButton>().introScreenButtonType = IntroScreenButton.IntroScreenButtonType.PlayNow;

			Scenes.Obj("IntroScreenImageCacheManager").AddComponent<IntroScreenImageCacheManager>();
		}
	}
}
