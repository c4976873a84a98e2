/*
 * Picks one of three fixed strings by Application.systemLanguage: Chinese or ChineseSimplified
 * gives the first, Japanese the second, and every other language, ChineseTraditional included, the
 * third. Each text method passes its three versions to pick.
 */
using UnityEngine;

/// <summary>
/// Short texts in the device language: Chinese, Japanese, else English, as adShowPanel chooses.
/// </summary>
public class langChange
{
    public static string pick(string chinese, string japanese, string english)
    {
        // The language is read on every call, so a change in the language takes effect on the next
        // text asked for.
        if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            return chinese;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            return japanese;
        }
        return english;
    }

    public static string GetEachTipsText()
    {
        return pick("观看视频可获得金币，每条提示需要5个金币", "動画を見てコインをゲット。ヒントは1回5コイン", "Watch a video for free coins. A hint costs 5 coins");
    }

    public static string PJToGetCoins()
    {
        return pick("给游戏评分", "ゲームを評価する", "Rate the game");
    }

    public static string GetFreeGoldPJText()
    {
        return pick("评分即可免费获得5个金币", "評価して5コインを無料でゲット", "Rate the game and get 5 free coins");
    }

    public static string NotEnoughGoldText()
    {
        return pick("金币不足，去商店看看吗？", "コインが足りません。ショップへ行きますか？", "Not enough coins. Visit the shop?");
    }

    public static string GoldBuysHintsText()
    {
        return pick("金币可以用来购买提示", "コインでヒントが買えます", "Coins buy hints");
    }

    public static string BuyHelpText()
    {
        return pick("购买本关提示", "このステージのヒントを購入", "Buy this level's hint");
    }

    public static string BuyAllHelpText()
    {
        return pick("购买全部提示", "すべてのヒントを購入", "Buy all hints");
    }

    public static string SoundText(bool on)
    {
        // The on or off pair is chosen first, then the language within it.
        return on ? pick("声音：开", "サウンド：オン", "Sound: on") : pick("声音：关", "サウンド：オフ", "Sound: off");
    }
}
