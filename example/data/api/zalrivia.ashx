{"news":[
{"NewsID":7,"NewsLanguage":"en","NewsTitle":"Mini Golf is out","NewsDesc":"18 new holes.","NewsDate":"2024-05-01","NewsUrlLink":"http://www.renrivan.example/news/7","NewsUrlMarket":"market://details?id=com.renrivan.game.MiniGolf","NewsImgUrl":"http://cdn.zalrivia-service.example/icons/golf.png"}
],
"moregames":[
{"title":"Air Hockey","urlImg":"http://cdn.zalrivia-service.example/icons/hockey.png","urlMarket":"market://details?id=com.renrivan.game.AirHockey","pname":"com.renrivan.game.AirHockey","free":1},
{"title":"Darts","urlImg":"http://cdn.zalrivia-service.example/icons/darts.png","urlMarket":"market://details?id=com.renrivan.game.Darts","pname":"com.renrivan.game.Darts","free":0}
],
"HasNewNews":1,"HasNewUpdates":0,"newVersionAvailable":0,
"promoId":11,"promoTitle":"Try Darts","promoDesc":"Free today.","promoUrl":"market://details?id=com.renrivan.game.Darts","promoIconUrl":"http://cdn.zalrivia-service.example/icons/darts.png","promoPName":"com.renrivan.game.Darts",
"promoId2":12,"promoTitle2":"Try Air Hockey","promoDesc2":"Two players.","promoUrl2":"market://details?id=com.renrivan.game.AirHockey","promoIconUrl2":"http://cdn.zalrivia-service.example/icons/hockey.png","promoPName2":"com.renrivan.game.AirHockey",
"promoId3":13,"promoTitle3":"Try Mini Golf","promoDesc3":"18 holes.","promoUrl3":"market://details?id=com.renrivan.game.MiniGolf","promoIconUrl3":"http://cdn.zalrivia-service.example/icons/golf.png","promoPName3":"com.renrivan.game.MiniGolf",
"appodayId":21,"appodayName":"Darts","appodayUrl":"market://details?id=com.renrivan.game.Darts","appodayIconUrl":"http://cdn.zalrivia-service.example/icons/darts.png"}
