/*
 * Returns the lines of one dialogue, in speaking order, as a new ArrayList. Each case gives
 * langChange.pick a Chinese, a Japanese and an English version of one line and stores whatever
 * pick returns. An id outside 1 to 5 matches no case and gives an empty list rather than an error.
 */
using System.Collections;

/// <summary>
/// The dialogues, as "speaker|text" lines: speaker 0 is the player, 3 nobody, another number the
/// portrait avatar/avatar_N.
/// </summary>
public class talkInfos
{
    public static ArrayList getTalkList(int id)
    {
        ArrayList list = new ArrayList();
        switch (id)
        {
            case 1:
                // All three versions of a line start with the same speaker number, so the speaker
                // does not change with the language. Case 2, for example, gives speaker 0 and then
                // speaker 1.
                list.Add(langChange.pick("3|昏暗的病房里，门从外面锁上了。", "3|薄暗い病室。ドアは外から鍵がかかっている。", "3|A dim hospital ward. The door is locked from outside."));
                list.Add(langChange.pick("0|我怎么会在这里？得想办法出去。", "0|どうしてここに？なんとか出なければ。", "0|How did I get here? I have to find a way out."));
                break;
            case 2:
                list.Add(langChange.pick("0|门开了……可这不是出口。", "0|ドアが開いた……でも出口じゃない。", "0|The door opened... but this is not the way out."));
                list.Add(langChange.pick("1|没有出院证明，你哪儿也去不了。", "1|退院証明がなければ、どこへも行けないわ。", "1|Without your discharge papers you are going nowhere."));
                break;
            case 3:
                list.Add(langChange.pick("0|画后面藏着一条通道！", "0|絵の裏に通路が隠れていた！", "0|The painting was hiding a passage!"));
                list.Add(langChange.pick("3|一阵冷风从黑暗的走廊吹来。", "3|暗い廊下から冷たい風が吹いてくる。", "3|Cold air rushes in from the dark corridor."));
                break;
            case 4:
                list.Add(langChange.pick("1|你终于知道了这间病房的秘密。", "1|ついにこの病室の秘密を知ったのね。", "1|So you found out the secret of this ward."));
                list.Add(langChange.pick("0|我要离开这里，谁也拦不住我。", "0|ここを出ていく。誰にも止めさせない。", "0|I am leaving, and nobody will stop me."));
                break;
            case 5:
                list.Add(langChange.pick("0|那只手……抓住我之后一切都黑了。", "0|あの手……つかまれた瞬間、真っ暗になった。", "0|That hand... it grabbed me and everything went black."));
                list.Add(langChange.pick("0|我又回到了原地。这次不能再看它了。", "0|また最初に戻った。今度は見ないようにしよう。", "0|I am back where I started. This time I won't look at it."));
                break;
        }
        return list;
    }
}
