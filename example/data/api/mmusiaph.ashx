{"OK":"1","items":[
{"appid":"101","name":"Mini Golf","pname":"com.renrivan.game.MiniGolf","url":"market://details?id=com.renrivan.game.MiniGolf","iconurl":"http://cdn.games-publisher.example/icons/golf.png"},
{"appid":"102","name":"Air Hockey","pname":"com.renrivan.game.AirHockey","url":"market://details?id=com.renrivan.game.AirHockey","iconurl":"http://cdn.games-publisher.example/icons/hockey.png"},
{"appid":"103","name":"Darts","pname":"com.renrivan.game.Darts","url":"market://details?id=com.renrivan.game.Darts","iconurl":"http://cdn.games-publisher.example/icons/darts.png"}
]}
