using System;
using System.Collections.Generic;

/// <summary>
/// What the cross-promotion API answered: news, more games, three promotions and the app of the
/// day. The Has* values are 0 or 1.
/// </summary>
public class ApiBase {
	public List<ItemNews> news;
	public List<ItemMoreGames> moregames;
	public List<Promo> promo;

	public int HasNewNews;
	public int HasNewUpdates;
	public int HasNewVersionAvailable;

	public int appodayId;
	public string appodayName;
	public string appodayUrl;
	public string appodayIconUrl;
}

public class ItemNews {
	public int NewsID;
	public string NewsLanguage;
	public string NewsTitle;
	public string NewsDesc;
	public DateTime NewsDate;
	public string NewsUrlLink;
	// The store link, tagged with the referrer.
	public string NewsUrlMarket;
	public string imgUrl;
}

public class ItemMoreGames {
	public string title;
	public string urlImg;
	public string urlMarket;
	public string pname;
	public int free;
}

public class Promo {
	// 0 or less: no promotion in this slot.
	public int promoId;
	public string promoTitle;
	public string promoDesc;
	public string promoUrl;
	public string promoIconUrl;
	public string promoPName;
}
