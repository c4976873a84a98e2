/*
 * A 3x3 toggle puzzle panel built on baseGuizi. Each of nine buttons, named "1" to "9", flips its
 * own cell and its up, down, left and right neighbours between two parallel child groups, one lit
 * and one extinguished. The puzzle is solved when every cell except "5" is lit and "5" is unlit;
 * onOpen then runs the base completion steps. Clicking the panel itself plays a shrink-and-fade
 * close.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class change_color_9gge : baseGuizi {
    /// <summary>
    /// LightRoot and extinctRoot hold children with the same names "1" to "9"; changeState flips a
    /// pair together, so they stay opposite once OnEnable has reset them.
    /// </summary>
    private Transform LightRoot;
    private Transform extinctRoot;


    //点击的点
    private Transform btn1;
    private Transform btn2;
    private Transform btn3;
    private Transform btn4;
    private Transform btn5;
    private Transform btn6;
    private Transform btn7;
    private Transform btn8;
    private Transform btn9;

    private Transform Mask;

    /// <summary>
    /// Set once solved, after which further clicks are ignored; nothing shown resets it, so
    /// reopening the panel resets the lights but keeps the input locked.
    /// </summary>
    private bool isPass;
    /// <summary>
    /// OnEnable runs before Start on the first activation, while the roots are still unassigned, so
    /// the reset waits until Start has run.
    /// </summary>
    private bool isInit;
    // Use this for initialization
    void Start() {
        LightRoot = this.transform.Find("dianLiangRoot");
        extinctRoot = this.transform.Find("ximieRoot ");

        btn1 = this.transform.Find("btnRoot/1");
        btn2 = this.transform.Find("btnRoot/2");
        btn3 = this.transform.Find("btnRoot/3");
        btn4 = this.transform.Find("btnRoot/4");
        btn5 = this.transform.Find("btnRoot/5");
        btn6 = this.transform.Find("btnRoot/6");
        btn7 = this.transform.Find("btnRoot/7");
        btn8 = this.transform.Find("btnRoot/8");
        btn9 = this.transform.Find("btnRoot/9");

        NewEventInterface.AddOnEvent(btn1, new NewEventInterface.callBC(Click), "onClick");
        NewEventInterface.AddOnEvent(btn2, new NewEventInterface.callBC(Click), "onClick");
        NewEventInterface.AddOnEvent(btn3, new NewEventInterface.callBC(Click), "onClick");
        NewEventInterface.AddOnEvent(btn4, new NewEventInterface.callBC(Click), "onClick");
        NewEventInterface.AddOnEvent(btn5, new NewEventInterface.callBC(Click), "onClick");
        NewEventInterface.AddOnEvent(btn6, new NewEventInterface.callBC(Click), "onClick");
        NewEventInterface.AddOnEvent(btn7, new NewEventInterface.callBC(Click), "onClick");
        NewEventInterface.AddOnEvent(btn8, new NewEventInterface.callBC(Click), "onClick");
        NewEventInterface.AddOnEvent(btn9, new NewEventInterface.callBC(Click), "onClick");

        Mask = this.transform;
        // The panel root is also clickable, and a click on it runs the close animation in Click1.
        NewEventInterface.AddOnEvent(Mask, new NewEventInterface.callBC(Click1), "onClick");

        isInit = true;
    }

    void OnEnable() {

        if (isInit) {
            // Reset state: every lit cell hidden and every extinguished cell shown.
            for (int i = 0; i < LightRoot.childCount; i++) {
                LightRoot.GetChild(i).gameObject.SetActive(false);
            }

            for (int i = 0; i < extinctRoot.childCount; i++) {
                extinctRoot.GetChild(i).gameObject.SetActive(true);
            }

        }

        //动画  
        this.transform.DOScale(0, 0);//初始化大小


        // Scale is snapped to 0 and then tweened to 1 over 0.3 seconds with an overshoot ease.
        this.transform.DOScale(1, 0.3f).SetEase(Ease.OutBack);

        // Background alpha is snapped to 0 and then faded to 0.7 over 0.5 seconds.
        this.transform.GetComponent<Image>().DOFade(0, 0);
        this.transform.GetComponent<Image>().DOFade(0.7f, 0.5f);

    }

    public void Click1(Transform tr) {
        // OnKill also fires on normal completion, so the panel is deactivated once the shrink
        // finishes.
        this.transform.DOScale(0, 0.4f).SetEase(Ease.InBack).OnKill(() => {
            this.transform.gameObject.SetActive(false);
        });

        this.transform.GetComponent<Image>().DOFade(0, 0.35f);
    }

    /// <summary>
    /// The button name must parse as an integer from 1 to 9; it flips itself, then its neighbours,
    /// then the solve state is checked.
    /// </summary>
    void Click(Transform tr) {
        if (isPass) {
            return;
        }
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

        //本身改变  
        changeState(tr.name);

        //其它改变
        changeOther(int.Parse(tr.name));

        //check
        check();
    }

    private void changeState(string str) {
        Transform t1 = LightRoot.Find(str);
        Transform t2 = extinctRoot.Find(str);

        t1.gameObject.SetActive(!t1.gameObject.activeSelf);
        t2.gameObject.SetActive(!t2.gameObject.activeSelf);
    }

    private void check() {
        for (int i = 0; i < LightRoot.childCount; i++) {
            // Any unlit cell other than "5" means the puzzle is not yet solved.
            if (!LightRoot.GetChild(i).gameObject.activeSelf && LightRoot.GetChild(i).name != "5") {
                return;
            }
        }

        // Even when all other cells are lit, the puzzle only passes if "5" is unlit.
        if (!LightRoot.Find("5").gameObject.activeSelf) {
            onOpen();
            isPass = true;
        }
    }

    /// <summary>
    /// Example: index 5 flips 2, 4, 6 and 8; index 4 flips 1, 7 and 5, with the left neighbour
    /// excluded because 4 is on the left edge; index 3 flips 6 and 2.
    /// </summary>
    private void changeOther(int index) {

        // Subtracting 3 moves up one row; the range check drops cells off the top row.
        int vertical = index - 3;
        if (vertical > 0 && vertical < 10) {
            changeState(vertical.ToString());
        }

        int horizontal = index - 1;
        if (index != 1 && index != 4 && index != 7) {
            if ((horizontal >= 1 && horizontal <= 3) || (horizontal >= 4 && horizontal <= 6) || (horizontal >= 7 && horizontal <= 9)) {
                changeState(horizontal.ToString());
            }
        }

        horizontal = index + 1;
        if (index != 3 && index != 6 && index != 9) {
            if ((horizontal >= 1 && horizontal <= 3) || (horizontal >= 4 && horizontal <= 6) || (horizontal >= 7 && horizontal <= 9)) {
                changeState(horizontal.ToString());
            }
        }

        vertical = index + 3;
        if (vertical > 0 && vertical < 10) {
            changeState(vertical.ToString());
        }


    }
}
