// The host's part: the publisher's cross-promotion component (zalrivia) as the home scene holds
// it, with the prefab of its screens.
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Adds the zalrivia component to a level. The icon goes under the given parent, while the
	/// zalrivia object stays at the top level. The prefab of its screens, with the list and
	/// promotion panels, is built separately and handed to zalrivia.
	/// </summary>
	public static class WebScenes
	{
		public const string PackageName = "com.renrivan.game.Bowling3D";

		/// <summary>The zalrivia object and its app-of-the-day icon under the parent; gives the icon.</summary>
		public static GameObject AddZalrivia(GameObject parent)
		{
			GameObject icon = Scenes.Obj("ZALRIVIAAppOfDay", parent);
			icon.AddComponent<UITexture>();
			ZALRIVIAAppOfDayBase appOfDay = icon.AddComponent<ZALRIVIAAppOfDayBase>();

			zalrivia z = Scenes.Obj("zalrivia").AddComponent<zalrivia>();
			// The same package name constant is given to the intro screen.
			z.PackageName = PackageName;
			z.uiRootPrefab = ScreensPrefab();
			z.MMUSIAappOfDay = appOfDay;
			return icon;
		}

		/// <summary>The root of zalrivia's screens: a camera, the list screen and the promotion dialog.</summary>
		static UIRootZALRIVIABase ScreensPrefab()
		{
			GameObject root = new GameObject("UIRootZALRIVIABase");
			// Set before the children are made, so they copy layer 5.
			root.layer = 5;
			UIRootZALRIVIABase screens = root.AddComponent<UIRootZALRIVIABase>();
			screens.CameraRoot = Scenes.Camera("CameraRoot", root, Vector3.zero).gameObject;

			screens.panelList = Scenes.Obj("PanelList", root);
			screens.gridList = Scenes.Obj("GridList", screens.panelList).AddComponent<UIGrid>();
			screens.gridList.arrangement = UIGrid.Arrangement.Vertical;
			screens.prefabNewsItem = Row<ZALRIVIANewsItem>("NewsItem");
			screens.prefabMoreGameItem = Row<ZALRIVIAMoreGameItem>("MoreGameItem");

			screens.panelPromo = Scenes.Obj("PanelPromo", root);
			screens.labelPromoTitle = Scenes.Label(screens.panelPromo, "LabelPromoTitle", "");
			screens.labelPromoText = Scenes.Label(screens.panelPromo, "LabelPromoText", "");
			screens.texturePromoIcon = Scenes.Obj("TexturePromoIcon", screens.panelPromo).AddComponent<UITexture>();

			// The order here is close list, download, then close promotion.
			screens.buttons = new[] {
				DialogButton(screens.panelList, "ButtonCloseList", "Close", global::DialogButton.buttonType.DIALOGUE_CLOSE),
				DialogButton(screens.panelPromo, "ButtonDownload", "Download", global::DialogButton.buttonType.DIALOGUE_VALID),
				DialogButton(screens.panelPromo, "ButtonClosePromo", "Close", global::DialogButton.buttonType.DIALOGUE_CLOSE),
			};
			Player.Prefab(root);
			return screens;
		}

		/// <summary>
		/// Inside WebScenes the simple name DialogButton means this method, so the type must be
		/// written as global::DialogButton.
		/// </summary>
		static global::DialogButton DialogButton(GameObject parent, string name, string text, global::DialogButton.buttonType type)
		{
			GameObject go = Scenes.Button(parent, name, text);
			global::DialogButton button = go.AddComponent<global::DialogButton>();
			button.type = type;
			button.contener = go;
			button.label = go.transform.Find("Label").GetComponent<UILabel>();
			return button;
		}

		/// <summary>A list row: the item, its title and its icon.</summary>
		static T Row<T>(string name) where T : Component
		{
			// The row is made parentless on layer 0, and its label and icon are its children.
			GameObject row = new GameObject(name);
			T item = row.AddComponent<T>();
			UILabel label = Scenes.Label(row, "Label", "");
			UITexture texture = Scenes.Obj("Icon", row).AddComponent<UITexture>();
			// C# cannot cast a type parameter straight to a concrete class, hence the cast through
			// object; any T that is not ZALRIVIANewsItem takes the ZALRIVIAMoreGameItem branch.
			if (item is ZALRIVIANewsItem) { ((ZALRIVIANewsItem)(object)item).label = label; ((ZALRIVIANewsItem)(object)item).texture = texture; }
			else { ((ZALRIVIAMoreGameItem)(object)item).label = label; ((ZALRIVIAMoreGameItem)(object)item).texture = texture; }
			Player.Prefab(row);
			return item;
		}
	}
}
