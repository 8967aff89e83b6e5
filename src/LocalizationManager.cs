/*
 * Holds all of the on-screen UI text in static string fields and fills them in for the device
 * language. It also sets three logo images to the sprite for that language. When the component
 * starts it waits one frame and writes the English text and the first logo sprite as a baseline.
 * It then overwrites them with Chinese text and the second sprite, but only if Unity reports a
 * Chinese system language. Other code reads the text straight from the static fields or through
 * GetString with a StaticTextKey, and can reach the component through the static instance set in
 * Awake. Because the fields are static, the last language applied holds across scene loads until
 * something assigns them again.
 */
using System.Collections;
using System.Linq;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The text lives in static fields, so every copy of this component and every other class share one
/// set of strings; only the logo references and sprite array belong to the instance.
/// </summary>
public class LocalizationManager : MonoBehaviour
{
   /// <summary>
   /// Awake assigns this without checking for an existing value, so if several copies exist, the
   /// one whose Awake runs last is the one stored here.
   /// </summary>
   public static LocalizationManager instance;

   /// <summary>
   /// English and Chinese write the same sprite to this image and to the two connecting images
   /// below, so all three show the logo for the language last applied.
   /// </summary>
   public Image				logoImg;
   public Image				logoImgConnecting1;
   public Image				logoImgConnecting2;
   /// <summary>
   /// Indexed by language: English uses element 0 and Chinese element 1. The array therefore needs
   /// one entry on any device and two on a Chinese one, or the sprite assignment throws an index
   /// error.
   /// </summary>
   public Sprite[]				logosSprites;

   /// <summary>
   /// Each of these stays null until English runs, one frame after Start begins, so code that reads
   /// a field earlier gets null instead of text.
   /// </summary>
   public static string			buy;
   public static string			high;
   public static string			score;
   public static string			start;
   public static string			options;
   public static string			sound;
   public static string			tutorial;
   public static string			rateus;
   public static string			contact;
   public static string			buycoins;
   public static string			noads;
   public static string			watchAdForFreeCoins;
   public static string			restore;
   public static string			okay;
   public static string			notEnoughCoins;
   public static string			notEnoughCoinsGetSomeFromShop;
   public static string			noThanks;
   public static string			global;
   public static string			country;
   public static string			rank;
   public static string			playerid;
   public static string			prize;
   public static string			endsIn;
   public static string			connectingToTournament;
   public static string			connectToInternetToEnterTournament;
   public static string			signInInfo;
   public static string			signIn;
   public static string			claim;
   public static string			highscore;
   public static string			extraLife;
   public static string			secondChance;
   public static string			watchVideo;
   public static string			use;
   public static string			paused;
   public static string			contactingGooglePlay;
   public static string			contactingiTunes;
   public static string			unableToConnect;
   public static string			noAd;
   public static string			noAdInfo;
   public static string			reward;
   public static string			coinsRewarded;
   public static string			nullError;
   public static string			emptyError;
   public static string			unknownError;
   public static string			youWonAwardFor;
   public static string			ranking;
   public static string			scoreSubmittedTrackYourRankingOnMainMenu;
   public static string			errorSubmittingScore;
   public static string			error;
   public static string			skip;
   public static string                   cancel;
   public static string			replay;
   public static string			errorAwardingCoins;
   public static string			errorContactingServer;
   public static string			noScoresInfo;
   public static string			cantContinue;
   public static string			notEnoughCoinsToContinue;
   public static string			submittingScoreToTournament;
   public static string			tryAgain;
   public static string			thirdChance;
   public static string			refresh;
   public static string			you;
   public static string			tapTo;
   public static string			carNaviInfo;
   public static string			tapToContinue;
   public static string			holdToDuck;
   public static string			tapToJump;
   public static string			tutorial1;
   public static string			tutorial2;
   public static string			tutorial3;
   public static string			tutorial4;
   public static string			tutorial5;
   public static string			tutorial6;
   public static string			tutorial7;
   public static string			tutorial8;
   public static string			tutorial9;
   public static string                   oneMoreChanceTitle;
   public static string                   oneMoreChanceDescription;
   public static string                   tutorialReplay;
   public static string                   levelUp;

   /// <summary>
   /// Unity runs Awake on a scene's objects before their Start, so other components can already use
   /// instance in their own Start, even though the text is filled a frame later.
   /// </summary>
   private void Awake()
   {
      instance = this;
   }

   IEnumerator Start()
   {
      // Waits one frame before filling the text, which means the strings are still null for the
      // whole first frame.
      yield return null;
      // English runs first as a complete baseline, and Chinese replaces the fields only on a
      // Chinese device. Swapping these two calls would let English overwrite the Chinese text on
      // every device.
      English();
      Chinese();
   }

   /// <summary>
   /// Returns the current value of the field matching the key, so the same key yields different
   /// text after English or Chinese runs again. A key with no case falls through and returns
   /// string.Empty. Fields without a case here, such as ranking, error or contactingGooglePlay, can
   /// only be read from the static field itself. Before Start's delayed frame, matched keys return
   /// null, not empty.
   /// </summary>
   public string GetString(StaticTextKey s)
   {
      switch(s)
      {
      case StaticTextKey.buy: return buy;
      case StaticTextKey.high: return high;
      case StaticTextKey.score: return score;
      case StaticTextKey.start: return start;
      case StaticTextKey.options: return options;
      case StaticTextKey.sound: return sound;
      case StaticTextKey.tutorial: return tutorial;
      case StaticTextKey.rateus: return rateus;
      case StaticTextKey.contact: return contact;
      case StaticTextKey.buycoins: return buycoins;
      case StaticTextKey.noads: return noads;
      case StaticTextKey.watchAdForFreeCoins: return watchAdForFreeCoins;
      case StaticTextKey.restore: return restore;
      case StaticTextKey.okay: return okay;
      case StaticTextKey.notEnoughCoins: return notEnoughCoins;
      case StaticTextKey.notEnoughCoinsGetSomeFromShop: return notEnoughCoinsGetSomeFromShop;
      case StaticTextKey.noThanks: return noThanks;
      case StaticTextKey.global: return global;
      case StaticTextKey.country: return country;
      case StaticTextKey.rank: return rank;
      case StaticTextKey.playerid: return playerid;
      case StaticTextKey.prize: return prize;
      case StaticTextKey.endsIn: return endsIn;
      case StaticTextKey.connectingToTournament: return connectingToTournament;
      case StaticTextKey.connectToInternetToEnterTournament: return connectToInternetToEnterTournament;
      case StaticTextKey.signInInfo: return signInInfo;
      case StaticTextKey.signIn: return signIn;
      case StaticTextKey.claim: return claim;
      case StaticTextKey.highscore: return highscore;
      case StaticTextKey.extraLife: return extraLife;
      case StaticTextKey.secondChance: return secondChance;
      case StaticTextKey.watchVideo: return watchVideo;
      case StaticTextKey.use: return use;
      case StaticTextKey.paused: return paused;
      case StaticTextKey.thirdChance: return thirdChance;
      case StaticTextKey.refresh: return refresh;
      case StaticTextKey.tapTo: return tapTo;
      case StaticTextKey.carNaviInfo: return carNaviInfo;
      case StaticTextKey.tapToContinue: return tapToContinue;
      case StaticTextKey.holdToDuck: return holdToDuck;
      case StaticTextKey.tapToJump: return tapToJump;
      case StaticTextKey.tutorial1: return tutorial1;
      case StaticTextKey.tutorial2: return tutorial2;
      case StaticTextKey.tutorial3: return tutorial3;
      case StaticTextKey.tutorial4: return tutorial4;
      case StaticTextKey.tutorial5: return tutorial5;
      case StaticTextKey.tutorial6: return tutorial6;
      case StaticTextKey.tutorial7: return tutorial7;
      case StaticTextKey.tutorial8: return tutorial8;
      case StaticTextKey.tutorial9: return tutorial9;
      case StaticTextKey.skip: return skip;
      case StaticTextKey.replay: return replay;
      case StaticTextKey.cancel: return cancel;
      case StaticTextKey.tutorialReplay: return tutorialReplay;
      case StaticTextKey.levelUp: return levelUp;
      }

      return string.Empty;
   }


   /// <summary>
   /// Sets the logos to sprite 0 and assigns every text field, including those GetString does not
   /// map, so after it completes no field is left null.
   /// </summary>
   public void English()
   {
      // The logo assignments come before any text. If an Image reference is missing or the sprite
      // array is empty, this throws and leaves every string below unassigned and still null.
      logoImg.sprite = logosSprites[0];
      logoImgConnecting1.sprite = logosSprites[0];
      logoImgConnecting2.sprite = logosSprites[0];

      buy = "BUY";
      high = "HIGH";
      score = "SCORE";
      start = "START";
      options = "OPTIONS";
      sound = "SOUND";
      tutorial = "TUTORIAL";
      rateus = "RATE US";
      contact = "CONTACT";
      buycoins = "BUY COINS";
      noads = "NO ADS";
      watchAdForFreeCoins = "Watch Ad For Free Coins";
      restore = "RESTORE";
      okay = "Okay";
      notEnoughCoins = "Not Enough Coins";
      notEnoughCoinsGetSomeFromShop = "Not Enough Coins. Buy Some From Shop";
      noThanks = "No Thanks";
      global = "GLOBAL";
      country = "COUNTRY";
      rank = "RANK";
      // playerid holds the word PLAYER as a column label, not an identifier.
      playerid = "PLAYER";
      prize = "PRIZE";
      endsIn = "ENDS IN";
      connectingToTournament = "Connecting To Tournament...";
      connectToInternetToEnterTournament = "Connect To Internet To Enter Tournament";
      signInInfo = "Sign In To Post Your Highscore On The Leaderboard";
      signIn = "SIGN IN";
      claim = "CLAIM";
      highscore = "HIGHSCORE";
      extraLife = "EXTRA LIFE";
      secondChance = "SECOND CHANCE";
      watchVideo = "WATCH VIDEO";
      use = "USE";
      paused = "PAUSED";
      contactingGooglePlay = "Contacting Google Play";
      contactingiTunes = "Contacting iTunes";
      unableToConnect = "Unable To Connect. Try Again Later";
      noAd = "No AD";
      noAdInfo = "No Ads Available, Please Try Again Later";
      reward = "REWARD";
      coinsRewarded = "COINS REWARDED";
      // Each \n\n is two newline characters, putting a blank line between the problem and the
      // advice to restart or contact Support.
      nullError = "Some parameters could not be sent. \n\nPlease try restarting the game and trying again, or contact Support if it persists.";
      emptyError = "Empty response from Server. \n\nPlease try restarting the game and trying again, or contact Support if it persists.";
      unknownError = "An Unknown Error was encountered. \n\nPlease try restarting the game and trying again, or contact Support if it persists.";
      youWonAwardFor = "You Won an Award For";
      ranking = "Ranking";
      scoreSubmittedTrackYourRankingOnMainMenu = "Score Submitted!\n\nTrack Your Ranking On the Main Menu";
      errorSubmittingScore = "Error Submitting Score\n\nCheck your Internet connection Or Contact Support";
      error = "ERROR";
      errorContactingServer = "An error occured in contact server. Please check your internet connection and try again, or contact support with your user id";
      errorAwardingCoins = "There was an error from the server in awarding you coins. Please contact support with your user id";
      noScoresInfo = "No Scores Available.\n\nBe The First One On The Leaderboard";
      cantContinue = "Can't Continue";
      notEnoughCoinsToContinue = "You Don't Have Enough Coins To Continue";
      submittingScoreToTournament = "Submitting score to online tournaments...";
      // tryAgain holds a game-over heading and thirdChance holds "Final Chance"; callers get these
      // texts whatever the field names suggest.
      tryAgain = "Game Over";
      thirdChance = "Final Chance";
      refresh = "REFRESH";
      you = "YOU";
      tapTo = "TAP TO";
      carNaviInfo = "TAP LEFT / RIGHT TO BUY NEW MOTORS";
      tapToContinue = "TAP TO CONTINUE";
      holdToDuck = "PRESS AND HOLD TO DUCK";
      tapToJump = "TAP TO JUMP";
      tutorial1 = "Welcome to the endless terrain!\n\nIt's a vast and dangerous place, so let's prepare for the journey ahead.";
      // tutorial2 and tutorial3 describe the controls: a tap on the right half of the screen jumps
      // and a hold on the left half ducks. These match the shorter tapToJump and holdToDuck
      // labels.
      tutorial2 = "Tap on right half of the screen to jump over obstacles";
      tutorial3 = "Press and hold on left half of the screen to duck";
      tutorial4 = "Warning sign! There must be danger ahead!";
      tutorial5 = "Warning indicates dangerous dynamic platforms ahead!";
      tutorial6 = "Collect coins and exchange them for new motors";
      tutorial7 = "Long tunnel ahead!\nKeep ducking till you cross it!";
      tutorial8 = "Score and speed of motor increases as you pass obstacles and Level Up!";
      tutorial9 = "Okay, that's it for now. I think you are ready to race!\n\nPost your Highscore online and win free coins by competing in the Global & Country Rankings.";
      oneMoreChanceTitle = "Congratulations!";
      oneMoreChanceDescription = "You get one more chance! Get Ready!";
      tutorialReplay = "Are you sure you want to replay this tutorial?";
      skip = "Skip";
      replay = "Replay";
      cancel = "Cancel";
      levelUp = "Level Up";
   }

   public void Korean()
   {
      if(Application.systemLanguage == SystemLanguage.Korean)
      {
      }
   }

   /// <summary>
   /// Overwrites the logos with sprite 1 and every text field that English set, but only when Unity
   /// reports Chinese or ChineseSimplified. On any other language, including ChineseTraditional, it
   /// changes nothing, so the English values written just before remain.
   /// </summary>
   public void Chinese()
   {
      if(Application.systemLanguage == SystemLanguage.ChineseSimplified ||
         Application.systemLanguage == SystemLanguage.Chinese)
      {
         // This needs logosSprites to hold at least two elements. With only one, this line throws
         // on Chinese devices only, and by then English has already filled every field, so English
         // text stays on screen.
         logoImg.sprite = logosSprites[1];
         logoImgConnecting1.sprite = logosSprites[1];
         logoImgConnecting2.sprite = logosSprites[1];

         buy = "购买";
         high = "高";
         score = "得分";
         start = "开始";
         options = "选项";
         sound = "声音";
         tutorial = "教程";
         rateus = "给我们打分";
         contact = "联系方式";
         buycoins = "购买金币";
         noads = "无广告";
         watchAdForFreeCoins = "观看广告获得免费金币";
         restore = "恢复";
         okay = "好的";
         notEnoughCoins = "没有足够的金币";
         notEnoughCoinsGetSomeFromShop = "没有足够的金币。请在商店中购买";
         noThanks = "不，谢谢";
         global = "全球";
         country = "国家";
         rank = "排名";
         playerid = "玩家";
         prize = "奖金";
         endsIn = "结果";
         connectingToTournament = "连接比赛...";
         connectToInternetToEnterTournament = "连接互联网以进入比赛";
         signInInfo = "登录以在排行榜上发布您的高分";
         signIn = "登录";
         claim = "声明";
         highscore = "高分";
         extraLife = "复活";
         secondChance = "第二次机会";
         watchVideo = "观看视频";
         use = "使用";
         paused = "暂停";
         // The store names stay in Latin script inside these Chinese strings.
         contactingGooglePlay = "联系 Google Play";
         contactingiTunes = "联系 iTunes";
         unableToConnect = "无法连接。请稍后重试";
         noAd = "无广告";
         noAdInfo = "没有可用广告，请稍后重试";
         reward = "奖励";
         coinsRewarded = "奖励金币";
         nullError = "部分参数无法发送。 \n\n请尝试重新启动游戏并重试，如果仍有问题，请联系技术支持人员。";
         emptyError = "来自服务器的空响应。\n\n请尝试重新启动游戏并重试，如果仍有问题，请联系技术支持人员。";
         unknownError = "发生未知错误。 \n\n请尝试重新启动游戏并重试，如果仍有问题，请联系技术支持人员。";
         youWonAwardFor = "您赢得了以下奖项";
         ranking = "排名";
         scoreSubmittedTrackYourRankingOnMainMenu = "分数已提交!\n\n在主菜单中跟踪您的排名";
         errorSubmittingScore = "提交分数出错\n\n检查您的互联网连接或联系技术支持人员";
         error = "错误";
         errorContactingServer = "联系服务器时出错。请检查您的互联网连接并重试，或联系技术支持人员并说明您的用户ID ";
         errorAwardingCoins = "为您发放奖励金币时服务器出错。请联系技术支持人员并说明您的用户ID。";
         noScoresInfo = "没有可用分数。\n\n成为排行榜上的第一名";
         cantContinue = "无法继续";
         notEnoughCoinsToContinue = "您没有足够的金币，无法继续";
         submittingScoreToTournament = "向在线比赛提交分数...";
         tryAgain = "游戏结束";
         thirdChance = "最后一次机会";
         refresh = "更新";
         you = "您";
         tapTo = "点击";
         carNaviInfo = "点击左/右购买新摩托车";
         tapToContinue = "点击继续";
         holdToDuck = "按住躲避";
         tapToJump = "点击跳起";
         tutorial1 = "欢迎来到无限地形!\n\n这是一个宽阔且危险的地方，因此请为前方的行程做好准备。";
         tutorial2 = "点击屏幕的右半边以跳过障碍";
         tutorial3 = "按住屏幕的左半边以躲避";
         tutorial4 = "警告标识!前面一定有危险!";
         tutorial5 = "警告表明前方有危险的动态平台!";
         tutorial6 = "收集金币并用其购买新车辆";
         tutorial7 = "前方有长隧道!\n继续躲避直至您绕过它!";
         tutorial8 = "由于您通过障碍并升级，摩托车的分数和速度增加!";
         tutorial9 = "好的，就是现在。我想您现在准备好参加比赛!\n\n在线发布您的高分，竞争全球和各国排行榜排名以赢得免费金币。";
         // These last fields are assigned in a different order from English, but the same set of
         // fields is covered, so nothing keeps its English value on a Chinese device.
         oneMoreChanceTitle = "祝贺";
         oneMoreChanceDescription = "你还有一次机会。 做好准备！";
         skip = "跳过";
         replay = "重播";
         cancel = "取消";
         tutorialReplay = "您确定要重播本教程吗？";
         levelUp = "升级";
      }
   }

   public void Russian()
   {
      if(Application.systemLanguage == SystemLanguage.Russian)
      {
      }
   }
}
