/*
 * A sequence-entry panel built on baseGuizi. Answerstr lists the expected digits separated by
 * commas. Presses arrive as Click1 messages carrying the pressed button, as btnClick and
 * btnClick_c send them to their grandparent. Each press is compared with the next expected digit:
 * a wrong digit restarts the sequence, and a correct final digit calls onOpen if GetCanOp passes,
 * then locks the panel.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class click_by_one_by : baseGuizi {

    private int numb1;
    private int numb2;
    private int numb3;
    private int numb4;
    private int numb5;
    private int numb6;
    private int numb7;
    private int numb8;
    private int numb9;
    private int numb10;


    /// <summary>
    /// Example: "3,1,4" expects 3, then 1, then 4; an empty value leaves st unset.
    /// </summary>
    public string Answerstr;

    private string nextNumb;
    /// <summary>
    /// Position in st of the next expected digit; OnEnable does not reset it, so progress survives
    /// closing and reopening the panel.
    /// </summary>
    private int index;
    private string[] st;


    /// <summary>
    /// Set only when the final digit is accepted and GetCanOp passed; after that, clicks are
    /// ignored and OnEnable skips init.
    /// </summary>
    private bool isOver;

    private Transform Mask;

    // Use this for initialization
    void Start() {
        // The answer is split once, at Start, so changing Answerstr later has no effect.
        if (Answerstr != string.Empty) {
            st = Answerstr.Split(',');
            index = 0;
        }

        Mask = this.transform;
        NewEventInterface.AddOnEvent(Mask, new NewEventInterface.callBC(Click2), "onClick");
    }

    public void Click2(Transform tr) {
        this.transform.DOScale(0, 0.4f).SetEase(Ease.InBack).OnKill(() => {
            this.transform.gameObject.SetActive(false);
        });

        this.transform.GetComponent<Image>().DOFade(0, 0.35f);
    }
    private void init() {
        numb1 = 0;
        numb2 = 0;
        numb3 = 0;
        numb4 = 0;
        numb5 = 0;
        numb6 = 0;
        numb7 = 0;
        numb8 = 0;
        numb9 = 0;
        numb10 = 0;
    }

    void OnEnable() {
        //动画  
        this.transform.DOScale(0, 0);//初始化大小


        this.transform.DOScale(1, 0.3f).SetEase(Ease.OutBack);

        this.transform.GetComponent<Image>().DOFade(0, 0);
        this.transform.GetComponent<Image>().DOFade(0.7f, 0.5f);


        // The open animation still plays after the puzzle is solved; only the reset is skipped.
        if (isOver) {
            return;
        }

        init();

    }

    /**/
    public void Click1(GameObject go) {
        if (isOver) {
            return;
        }
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");


        // Every digit branch does the same thing: a correct non-final digit returns early, and
        // anything else calls init.
        if (go.name == "1") {
            if (check(go.name)) {
                return;
            }
            init();
        } else if (go.name == "2") {
            if (check(go.name)) {
                return;
            }
            init();
        } else if (go.name == "3") {
            if (check(go.name)) {
                return;
            }
            init();
        } else if (go.name == "4") {
            if (check(go.name)) {
                return;
            }
            init();
        } else if (go.name == "5") {
            if (check(go.name)) {
                return;
            }
            init();
        } else if (go.name == "6") {
            if (check(go.name)) {
                return;
            }
            init();
        } else if (go.name == "7") {
            if (check(go.name)) {
                return;
            }
            init();
        } else if (go.name == "8") {
            if (check(go.name)) {
                return;
            }
            init();
        } else if (go.name == "9") {
            if (check(go.name)) {
                return;
            }
            init();
        } else if (go.name == "0") {
            if (check(go.name)) {
                return;
            }
            init();
        }

    }

    /// <summary>
    /// Returns true only on a correct non-final digit. A wrong digit returns false and sets index
    /// back to the first digit.
    /// </summary>
    private bool check(string numb) {

        // Trace with "3,1,4": pressing 3 moves index to 1, pressing 2 resets it to 0, and entering
        // 3, 1, 4 reaches the last slot. If GetCanOp then fails, isOver stays false and index
        // stays 2, so pressing 4 again retries.
        if (int.Parse(st[index]) == int.Parse(numb)) {
            if (index == st.Length - 1) {
                print(11);
                if (GetCanOp()) {
                    onOpen();
                    isOver = true;
                }
                return false;
            } else {
              
                index++;
                return true;
            }
        } else {
            index = 0;
            return false;
        }



    }





}
