using UnityEngine;

/// <summary>
/// The root of zalrivia's screens, copied from its prefab: the list of news or more games, and the
/// promotion dialog. Its close and download buttons are DialogButtons handled here.
/// </summary>
public class UIRootZALRIVIABase : MonoBehaviour, DialogButton.ButtonEvent {

	public GameObject CameraRoot;

	public GameObject panelList;
	public UIGrid gridList;
	public ZALRIVIANewsItem prefabNewsItem;
	public ZALRIVIAMoreGameItem prefabMoreGameItem;

	public GameObject panelPromo;
	public UILabel labelPromoTitle;
	public UILabel labelPromoText;
	public UITexture texturePromoIcon;

	public DialogButton[] buttons;

	void Awake() {
		foreach (DialogButton button in buttons) {
			button.handler = this;
			button.setActivated(true);
		}
		clean();
	}

	/// <summary>
	/// Both screens hidden and the list emptied.
	/// </summary>
	public void clean() {
		foreach (Transform row in gridList.transform) {
			Destroy(row.gameObject);
		}
		panelList.SetActiveRecursively(false);
		panelPromo.SetActiveRecursively(false);
	}

	public void BroadcastMsgZALRIVIA(string message) {
		BroadcastMessage(message, SendMessageOptions.DontRequireReceiver);
	}

	public void DisplayNews() {
		panelList.SetActiveRecursively(true);
		for (int i = 0; i < zalrivia.Instance.api.news.Count; i++) {
			ItemNews news = zalrivia.Instance.api.news[i];
			ZALRIVIANewsItem row = addRow(prefabNewsItem.gameObject, i).GetComponent<ZALRIVIANewsItem>();
			row.id = news.NewsID;
			row.url = news.NewsUrlMarket;
			row.label.text = news.NewsTitle;
			zalrivia.Instance.loadIcon(news.imgUrl, row.texture);
		}
		openList();
	}

	public void DisplayMoreGames() {
		panelList.SetActiveRecursively(true);
		for (int i = 0; i < zalrivia.Instance.api.moregames.Count; i++) {
			ItemMoreGames game = zalrivia.Instance.api.moregames[i];
			ZALRIVIAMoreGameItem row = addRow(prefabMoreGameItem.gameObject, i).GetComponent<ZALRIVIAMoreGameItem>();
			row.url = game.urlMarket;
			row.pname = game.pname;
			row.label.text = game.title;
			zalrivia.Instance.loadIcon(game.urlImg, row.texture);
		}
		openList();
	}

	// Zero-padded names keep the rows in list order in the grid.
	GameObject addRow(GameObject prefab, int index) {
		GameObject row = NGUITools.AddChild(gridList.gameObject, prefab);
		row.name = Common.int2String0000(index) + prefab.name;
		return row;
	}

	void openList() {
		gridList.repositionNow = true;
		zalrivia.Instance.broadcastOpenList();
	}

	public void DisplayPromoDialog() {
		panelPromo.SetActiveRecursively(true);
		labelPromoTitle.text = zalrivia.Instance.promoInfo.title;
		labelPromoText.text = zalrivia.Instance.promoInfo.description;
		zalrivia.Instance.loadIcon(zalrivia.Instance.promoInfo.iconUrl, texturePromoIcon);
		zalrivia.Instance.broadcastOpenList();
	}

	/// <summary>
	/// Cleans the screen, lets the lists be shown again and tells every object it closed.
	/// </summary>
	void close() {
		zalrivia.Instance.clean(true);
		zalrivia.Instance.newsLoaded = false;
		zalrivia.Instance.moreGamesLoaded = false;
		zalrivia.Instance.broadcastCloseList();
		zalrivia.Instance.closeZALRIVIAItem();
	}

	void DialogButton.ButtonEvent.OnPress(DialogButton button) {
		switch (button.type) {
		case DialogButton.buttonType.DIALOGUE_VALID:
			zalrivia.Instance.DialogDownload();
			close();
			break;
		case DialogButton.buttonType.DIALOGUE_CLOSE:
			close();
			break;
		}
	}
}
